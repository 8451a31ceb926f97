// Stand-in server, Ludo menu REST routes (every port): what Ludo2's menu side calls through the root
// WebServices (JSON bodies, GameConstants.GAME_URLS) or with its own UnityWebRequest/WWWForm calls
// (Ludo2.GameConstant.GAME_URLS and the hosts written in its files). Users and wallets are the lobby's
// (lobby.js); every answer is computed from that state, and carries each field its reader indexes.
// Readers: Ludo2 MainMenuController, RegistrationManager, WalletManager, addmoney_packahes,
// PayoutManagementScript, TransactionRecord, GameHistory, Refered_Users_, KYCScreenScript, KYCVerification,
// ProfileManager, PlayerProfilleManager, PlayerProfileMenuHandller, LeaderBoard, FortuneWheelScript.
'use strict';
const { app, state, reply } = require('./server');
const { field, refuse, newOtp, OTP_SENT } = require('./lobby');

// What the admin sets (lobby.js state.portal.app, POST /standin/settings): app version, maintenance, and for
// Ludo's free spin its wait in minutes (read from getSettings' result[0].spinWheelTimer).
state.portal.app.spinWheelTimer = state.portal.app.spinWheelTimer || 1440;

const ok = (res, extra) => reply(res, { success: 1, status: true, message: 'Success', ...extra });

app.post('/getGameVersion', (req, res) => ok(res, { result: [{ version: state.portal.app.version }] }));

app.post('/getMaintainance', (req, res) => {
  const s = state.portal.app;
  ok(res, { result: [{ maintainance: s.maintainance, maintainanceMsg: s.maintainanceMsg }] });
});

// Player progress: stored as the escaped JSON text the client sends (ProgressData.playerProgress).
app.post('/getplayerProgress', (req, res) => {
  const u = state.users[field(req.body, 'userId')];
  if (!u) return reply(res, { success: 0, status: false, message: 'Invalid User', result: {} });
  ok(res, { result: { userId: u.userId, playerProgress: u.playerProgress || '' } });
});

app.post('/updateplayerProgress', (req, res) => {
  const u = state.users[field(req.body, 'userId')];
  if (!u) return reply(res, { success: 0, status: false, message: 'Invalid User', result: {} });
  u.playerProgress = field(req.body, 'playerProgress');
  ok(res, { result: { userId: u.userId } });
});

const byMobile = (mobile) => Object.values(state.users).find((u) => mobile !== '' && u.mobile === mobile);

// RegistrationManager.sendotp after a phone login (form userId, mobile): a new OTP for OtpVerify.
app.post('/sendotp', (req, res) => {
  const u = state.users[field(req.body, 'userId')];
  if (!u || u.mobile !== field(req.body, 'mobile')) return refuse(res, 'Invalid User');
  u.otp = newOtp();
  reply(res, { success: 1, status: true, message: OTP_SENT, result: {} });
});

// RegistrationManager.OnClickOnForgotPassword {"mobile"}: the password goes to that mobile by SMS, which the
// stand-in has not; a mobile no user holds is refused.
app.post('/forgotPassword', (req, res) => {
  if (!byMobile(field(req.body, 'mobile'))) return refuse(res, 'Mobile number is not registered');
  reply(res, { success: 1, status: true, message: 'Password is sent on your mobile number', result: {} });
});

// UpdateProfileData {userId, name, email, mobile, country_name} (JSON, or the lobby's form): a changed mobile
// gets an OTP to verify (KYC shows it unverified until then); a mobile or email another user holds is refused.
app.post('/updateProfile', (req, res) => {
  const b = req.body || {};
  const u = state.users[field(b, 'userId')];
  if (!u) return refuse(res, 'Invalid User');
  const mobile = field(b, 'mobile') || u.mobile;
  const email = field(b, 'email', 'emailId');
  const others = Object.values(state.users).filter((o) => o !== u);
  if (others.some((o) => o.mobile === mobile)) return refuse(res, 'Mobile already exist');
  if (email && others.some((o) => o.email && o.email.toLowerCase() === email.toLowerCase())) return refuse(res, 'Email already exist');
  if (mobile !== u.mobile) { u.mobile = mobile; u.otp = newOtp(); }
  u.userName = field(b, 'name', 'userName') || u.userName;
  u.email = email || u.email;
  u.countryName = field(b, 'country_name', 'countryName') || u.countryName;
  reply(res, { success: 1, status: true, message: 'Profile updated successfully', result: {} });
});

// Wallet content the admin sets: coin packages (a purchase opens a payment page; nothing is ever paid here)
// and coupons (each credits its discount to the main wallet once per user).
state.coinPackages = state.coinPackages || [
  { CP_ID: '1', CP_NAME: 'Starter', CP_COINS: '100', CP_AMOUNT: '100' },
  { CP_ID: '2', CP_NAME: 'Value', CP_COINS: '550', CP_AMOUNT: '500' },
  { CP_ID: '3', CP_NAME: 'Big', CP_COINS: '1200', CP_AMOUNT: '1000' },
];
state.coupons = state.coupons || [{ couponCode: 'LUDO50', discount: 50, usedBy: [] }];

app.get('/getcoinpackages', (req, res) => ok(res, { result: state.coinPackages }));

// A wallet movement of a user, as the history screens read it (TransactionRecord: amount/paymentType/isWin/
// fromUserId/referalAmount..., the lobby: type/amount/orderId/status/time).
function record(userId, row) {
  const created = new Date().toISOString();
  state.transactions.push({ userId: Number(userId), created, time: created, orderId: '', status: 'Success', ...row });
}

// WalletManager WithdrawBank (Withdraw {userId, withdrawAmount, paymentType, userMobileNo, orderId}): the
// winnings are held while the request is pending; without approved KYC, or above the winnings, refused.
app.post(/\/index\.php\/Withdraw\/addWithdrawAmount$/, (req, res) => {
  const b = req.body || {};
  const userId = field(b, 'userId');
  const w = state.wallets[userId];
  const amount = Number(field(b, 'withdrawAmount', 'amount'));
  const no = (msg) => reply(res, { success: 0, status: false, message: msg, msg });
  if (!w) return no('Invalid User');
  if (!String(state.kyc[userId].kyc_status).includes('Verified')) return no('Your KYC is not approved yet');
  if (!(amount > 0)) return no('Please enter valid amount');
  if (amount > w.winWallet) return no('Insufficient balance in your winning wallet');
  w.winWallet -= amount;
  record(userId, { type: 'Withdraw', amount, status: 'Pending', orderId: field(b, 'orderId'), withdrawType: field(b, 'paymentType') });
  reply(res, { success: 1, status: true, message: 'Withdraw request added', msg: 'Withdraw request added' });
});

// WalletManager.checkCoupan (CoupanData {userId, couponCode}).
app.post('/getCoupons', (req, res) => {
  const userId = field(req.body, 'userId');
  const coupon = state.coupons.find((c) => c.couponCode.toLowerCase() === field(req.body, 'couponCode').toLowerCase());
  const no = (message) => reply(res, { success: 0, status: false, message, discount: 0 });
  if (!state.wallets[userId]) return no('Invalid User');
  if (!coupon) return no('Invalid coupon code');
  if (coupon.usedBy.includes(userId)) return no('Coupon already used');
  coupon.usedBy.push(userId);
  state.wallets[userId].mainWallet += coupon.discount;
  record(userId, { type: 'Coupon', amount: coupon.discount, paymentType: 'coupon' });
  reply(res, { success: 1, status: true, message: 'Coupon applied', discount: coupon.discount });
});

// TransactionRecord (form userId, Ludo's GAME_URLS[10]): data is a list of lists of rows, newest last.
// PayoutManagementScript (GetTransactionHistoryData {userId}): result is the same rows as TransactionData, newest first.
app.post('/transition', (req, res) => {
  const userId = Number(field(req.body, 'userId'));
  const rows = state.transactions.filter((t) => t.userId === userId).map((t, i) => ({ srno: i + 1, ...t }));
  const result = rows.map((t) => ({ orderId: t.orderId, transactionType: t.type, transactionAmount: Math.round(Number(t.amount ?? t.referalAmount) || 0),
    transactionStatus: t.status, transactionDate: t.created })).reverse();
  reply(res, { success: 1, status: true, message: 'Success', data: [rows], result });
});

// Finished games of a user (state.bets rows {userId, tableId, gameType, betValue, isWin, winOrLossAmount,
// dateAndTime}, written by the game servers) for GameHistory (GetGameRecord {userId}).
app.post('/getGameHistory', (req, res) => {
  const userId = Number(field(req.body, 'userId'));
  const result = state.bets.filter((g) => Number(g.userId) === userId && g.isWin)
    .map((g) => ({ userId, tableId: g.tableId, gameType: g.gameType, betValue: g.betValue, winOrLossAmount: g.winOrLossAmount, isWin: g.isWin, adminCommition: 0, adminAmount: 0, dateAndTime: g.dateAndTime }));
  reply(res, { success: 1, status: true, message: result.length ? 'Success' : 'No record found', result });
});

// Refered_Users_ (form userId): the users who signed up with this user's referral code, as a bare list.
app.post('/getMyReferalcodeUsers', (req, res) => {
  const userId = Number(field(req.body, 'userId'));
  reply(res, Object.values(state.users).filter((u) => u.referredBy === userId)
    .map((u) => ({ user_id: String(u.userId), name: u.userName, signup_date: u.createdAt })));
});

// Refered_Users_.submit_button (form senderId, recieverId, amount): main wallet to the main wallet of a user
// the sender referred. The client shows the answer's text as it is.
app.post('/transferAmountBitweenUsers', (req, res) => {
  const b = req.body || {};
  const from = state.users[field(b, 'senderId')];
  const to = state.users[field(b, 'recieverId')];
  const amount = Number(field(b, 'amount'));
  const text = (t) => res.type('text/plain').send(t);
  if (!from || !to || to.referredBy !== from.userId) return text('Invalid user');
  if (!(amount > 0) || amount !== Math.floor(amount)) return text('Invalid amount');
  if (state.wallets[from.userId].mainWallet < amount) return text('Insufficient balance');
  state.wallets[from.userId].mainWallet -= amount;
  state.wallets[to.userId].mainWallet += amount;
  record(from.userId, { type: 'Transfer', amount });
  record(to.userId, { type: 'Transfer', fromUserId: from.userId, referalAmount: amount, referalAmountBy: 'Transfer' });
  text(`Amount ${amount} transferred to ${to.userName}`);
});

// KYC (state.kyc, the lobby's record of a user), for Ludo's KYC screens and the lobby's PlayerProfileManager.
// GetKycDetails {userId} reads data.*; SetKycDetails takes AddKycData (JSON, images as base64 PNG) or the
// lobby's bank form; bank details need an account number and IFSC. A submitted document or bank account is
// "Pending" until the admin's review (POST /standin/kyc) sets it and kyc_status.
const KYC_FIELDS = {
  adharCard_no: '', adharUserName: '', panCard_no: '', panUserName: '', adharFron_img: '', adharBack_img: '', pan_img: '',
  bank_name: '', accno: '', ifsc: '', bank_city: '', acc_holderName: '', aadharRejectionReason: '', panRejectionReason: '',
  bankRejectionReason: '',
};
const kycOf = (userId) => state.kyc[userId] && Object.assign(state.kyc[userId], { ...KYC_FIELDS, ...state.kyc[userId] });

app.post(/\/index\.php\/Kyc\/getKyc$/, (req, res) => {
  const userId = field(req.body, 'userId');
  const kyc = kycOf(userId);
  if (!kyc) return reply(res, { success: 0, status: false, message: 'Invalid User', msg: 'Invalid User', data: {} });
  const u = state.users[userId];
  const data = { ...kyc, is_mobileVerified: u.verified && !u.otp ? 'Yes' : 'No' };
  reply(res, { success: 1, status: true, message: 'Success', msg: 'Success', data });
});

const PNG = Buffer.from([0x89, 0x50, 0x4e, 0x47]);
app.post(/\/index\.php\/Kyc\/addKyc$/, (req, res) => {
  const b = req.body || {};
  const userId = field(b, 'userId');
  const kyc = kycOf(userId);
  const no = (message) => reply(res, { success: 0, status: false, message, msg: message });
  if (!kyc) return no('Invalid User');
  const images = { aadharFrontImg: 'adharFron_img', aadharBackImg: 'adharBack_img', panImg: 'pan_img' };
  for (const [name, key] of Object.entries(images)) {
    const img = field(b, name);
    if (img && !Buffer.from(img, 'base64').subarray(0, 4).equals(PNG)) return no('Please upload a valid image');
    if (img) kyc[key] = `http://api.example:3001/uploads/kyc/${userId}_${key}.png`;
  }
  if (field(b, 'aadharNo')) {
    if (!/^\d{12}$/.test(field(b, 'aadharNo')) || !kyc.adharFron_img || !kyc.adharBack_img) return no('Please submit the aadhaar number and both sides');
    Object.assign(kyc, { adharCard_no: field(b, 'aadharNo'), adharUserName: field(b, 'aadharUserName'), is_aadharVerified: 'Pending' });
  }
  if (field(b, 'panNo')) {
    if (!/^[A-Za-z]{5}\d{4}[A-Za-z]$/.test(field(b, 'panNo')) || !kyc.pan_img) return no('Please submit the pan number and its image');
    Object.assign(kyc, { panCard_no: field(b, 'panNo'), panUserName: field(b, 'panUserName'), is_panVerified: 'Pending' });
  }
  if (!field(b, 'aadharNo') && !field(b, 'panNo') && (!field(b, 'accno') || !field(b, 'ifsc'))) return no('Please enter bank details');
  if (field(b, 'accno')) {
    Object.assign(kyc, { accno: field(b, 'accno'), acc_holderName: field(b, 'accHolderName'), ifsc: field(b, 'ifsc'),
      bank_name: field(b, 'bankName'), bank_city: field(b, 'bankCity'), is_bankVerified: 'Pending' });
  }
  reply(res, { success: 1, status: true, message: 'kyc added succesfully', msg: 'kyc added succesfully' });
});

// GlobalGameManager.referal_count (form userId): how many users signed up with this user's code.
app.post('/referall_count', (req, res) => {
  const userId = Number(field(req.body, 'userId'));
  ok(res, { referal_count: Object.values(state.users).filter((u) => u.referredBy === userId).length });
});

// ProfileManager.getcountryname (form user_id): the country and who referred the user.
app.post('/getcountryandreferredby', (req, res) => {
  const u = state.users[field(req.body, 'user_id', 'userId')];
  if (!u) return reply(res, { success: 0, status: false, message: 'Invalid User', data: { country_name: '', referred_by: '' } });
  const by = state.users[u.referredBy];
  reply(res, { success: 1, status: true, message: 'Success', data: { country_name: u.countryName || '', referred_by: by ? by.userName : '' } });
});

// LeaderBoard (GET Ludo's GAME_URLS[20]?duration=day|week|month): each user's game winnings of that period
// (state.bets), highest first.
const PERIOD_HOURS = { day: 24, week: 24 * 7, month: 24 * 30 };
app.get('/leaderboard', (req, res) => {
  const since = Date.now() - (PERIOD_HOURS[req.query.duration] || 24) * 3600 * 1000;
  const won = {};
  for (const g of state.bets) {
    if (g.isWin === 'Win' && Date.parse(g.dateAndTime) >= since && state.users[g.userId]) won[g.userId] = (won[g.userId] || 0) + Number(g.winOrLossAmount);
  }
  const data = Object.entries(won).sort((a, b) => b[1] - a[1])
    .map(([userId, amount]) => ({ user_name: state.users[userId].userName, userId: Number(userId), winWallet: amount }));
  reply(res, { success: 1, status: true, message: 'Success', data });
});

// LeaderBoard_data_level_income (form userid): the referral tree under the user, two levels down; a direct
// referral earned the sign-up bonus (lobby.js state.portal.referralBonus), a second-level one nothing.
app.post('/getlevelincomeall', (req, res) => {
  const userId = Number(field(req.body, 'userid', 'userId'));
  const referred = (id) => Object.values(state.users).filter((u) => u.referredBy === id);
  const result = [];
  for (const u of referred(userId)) {
    result.push({ name: u.userName, level: 1, percent: '', amount: String(state.portal.referralBonus) });
    for (const v of referred(u.userId)) result.push({ name: v.userName, level: 2, percent: '', amount: '0' });
  }
  reply(res, { success: 1, status: true, message: result.length ? 'Success' : 'No record found', result });
});

// The bet spin wheel (FortuneWheelScript): spinners the admin sets (bet 0 is the free wheel), a bet taken
// from the main wallet then the winnings, and a prize paid to the winnings only if it is on the wheel the
// user bet on.
state.spinners = state.spinners || [
  { spinner_id: 1, spinner_betamt: 0, values: [0, 5, 0, 10, 0, 5, 0, 15, 0, 5, 0, 20] },
  { spinner_id: 2, spinner_betamt: 10, values: [0, 5, 20, 0, 10, 0, 15, 0, 30, 0, 5, 50] },
  { spinner_id: 3, spinner_betamt: 50, values: [0, 25, 100, 0, 50, 0, 75, 0, 150, 0, 25, 250] },
];
state.spinBets = state.spinBets || {};

app.post('/getSpinner', (req, res) => ok(res, {
  result: state.spinners.map((s) => Object.assign({ spinner_id: s.spinner_id, spinner_betamt: s.spinner_betamt },
    ...s.values.map((v, i) => ({ [`spinner_value${i + 1}`]: v })))),
}));

app.post('/spin_place_bet', (req, res) => {
  const userId = field(req.body, 'userId');
  const w = state.wallets[userId];
  const bet = Number(field(req.body, 'place_bet_amount', 'amount'));
  const spinner = state.spinners.find((s) => s.spinner_betamt === bet && bet > 0);
  if (!w) return refuse(res, 'Invalid User');
  if (!spinner) return refuse(res, 'Invalid bet amount');
  if (w.mainWallet + w.winWallet < bet) return refuse(res, 'Insufficient balance');
  const fromMain = Math.min(w.mainWallet, bet);
  w.mainWallet -= fromMain;
  w.winWallet -= bet - fromMain;
  state.spinBets[userId] = spinner;
  record(userId, { type: 'SpinWheel_bet', fromUserId: Number(userId), referalAmount: bet, referalAmountBy: 'SpinWheel_bet' });
  ok(res, { message: 'Bet placed', result: w });
});

app.post('/transferamount_spin_bet', (req, res) => {
  const userId = field(req.body, 'userId');
  const spinner = state.spinBets[userId];
  const amount = Number(field(req.body, 'amount'));
  if (!spinner) return refuse(res, 'No spin to pay');
  if (!spinner.values.includes(amount)) return refuse(res, 'Invalid prize');
  delete state.spinBets[userId];
  state.wallets[userId].winWallet += amount;
  if (amount > 0) record(userId, { type: 'SpinWheel', fromUserId: Number(userId), referalAmount: amount, referalAmountBy: 'SpinWheel' });
  ok(res, { message: amount > 0 ? `You won ${amount}` : 'Better luck next time', result: state.wallets[userId] });
});

// Stand-in server, the lobby's account routes (every port): profile photo, KYC bank details, withdrawals
// and the referral history. Callers: root PlayerProfileManager (Kyc/addKyc and Kyc/getKyc as forms, withdraw
// as a form on payments.example), avatar_controller (updateimage), ReedemManager (getWithdrawAmountLimit,
// sendRedeemRequest). A withdrawal takes the amount from the winnings and is recorded as pending; one below
// state.portal.minWithdraw or above the winnings is refused, and so is a bank transfer without bank
// details, a UPI transfer without a UPI id, or a redeem request before the KYC is approved.
'use strict';
const { app, state, reply } = require('./server');
const { field, refuse, ok } = require('./lobby');

state.portal.minWithdraw = 50;

const kycOf = (userId) => state.kyc[userId];
const approved = (kyc) => String(kyc.kyc_status).includes('Verified');

// avatar_controller: form file, userid. The photo's URL serves a blank image (assets.js).
app.post('/updateimage', (req, res) => {
  const user = state.users[field(req.body, 'userid', 'userId')];
  const file = (req.files || [])[0];
  if (!user || !file) return reply(res, { msg: 'file not saved', data: '' });
  user.userProfile = `http://admin-server.example:3001/uploads/profile_${user.userId}_${Date.now()}.png`;
  reply(res, { msg: 'file saved successfully', data: user.userProfile });
});

// Kyc/addKyc and Kyc/getKyc (OnBankDetailsSubmit's form, UpdateData) are served by ludo_menu.js with Ludo's.

// A withdrawal: the winnings are held while it is pending.
function withdraw(userId, amount, kind) {
  state.wallets[userId].winWallet -= amount;
  const created = new Date().toISOString();
  state.transactions.push({ userId: Number(userId), created, time: created, orderId: `W${state.transactions.length + 1}`,
    status: 'Pending', type: 'Withdraw', category: 'withdraw', amount, withdrawType: kind });
}

function refusal(w, amount) {
  if (!(amount >= state.portal.minWithdraw)) return `Minimum withdraw amount is ${state.portal.minWithdraw}`;
  if (amount > w.winWallet) return 'You do not have enough redeemable balance.';
  return '';
}

// PlayerProfileManager send_withdraw_request_bank/_Payupi (form user_id, type, bank_account_no, bank_ifsc_code,
// bank_account_name, upi_id, amount).
app.post('/withdraw', (req, res) => {
  const b = req.body || {};
  const userId = field(b, 'user_id');
  const w = state.wallets[userId];
  const no = (message) => reply(res, { success: 0, status: false, message });
  if (!w) return no('Invalid User');
  const type = field(b, 'type');
  if (type === 'upi' ? !field(b, 'upi_id').includes('@') : !field(b, 'bank_account_no') || !field(b, 'bank_ifsc_code')) {
    return no(type === 'upi' ? 'Please enter valid UPI ID' : 'Please add your bank details first');
  }
  const amount = Number(field(b, 'amount'));
  const why = refusal(w, amount);
  if (why) return no(why);
  withdraw(userId, amount, type);
  reply(res, { success: 1, status: true, message: 'Withdraw request submitted' });
});

// ReedemManager: what may be withdrawn, and a redeem request.
app.post('/getWithdrawAmountLimit', (req, res) => {
  const userId = field(req.body, 'userId');
  const w = state.wallets[userId];
  if (!w) return refuse(res, 'Invalid User');
  reply(res, { ...ok({}), kycApproved: approved(kycOf(userId)) ? 'Yes' : 'No', blockuser: 'No', withdrawAmountLimit: w.winWallet });
});

app.post('/sendRedeemRequest', (req, res) => {
  const userId = field(req.body, 'userId');
  const w = state.wallets[userId];
  if (!w) return refuse(res, 'Invalid User');
  if (!approved(kycOf(userId))) return refuse(res, 'Your KYC is not approved yet');
  const amount = Number(field(req.body, 'redeemAmount'));
  const why = refusal(w, amount);
  if (why) return refuse(res, why);
  withdraw(userId, amount, 'redeem');
  reply(res, { success: 1, status: true, message: 'Redeem request sent successfully', result: {} });
});

// GetReferalHistory {userId}: the users who signed up with this user's referral code and the bonus it earned.
app.post('/myReferrRecord', (req, res) => {
  const userId = Number(field(req.body, 'userId'));
  const result = Object.values(state.users).filter((u) => u.referredBy === userId)
    .map((u) => ({ referralUser: u.userName, singupAmt: state.portal.referralBonus, date: u.createdAt }));
  reply(res, { success: 1, status: true, message: result.length ? 'Success' : 'No record found', result });
});

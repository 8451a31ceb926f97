// Stand-in server, lobby REST routes (every port): sign-up, OTP, login, device and password, what the
// lobby fetches at boot. A new user is unverified until OtpVerify takes the OTP the server made (a test
// reads it through POST /standin/otp); a user whose sign-up or last login named a device must log in
// from that device until updateDevice moves the session.
// Callers: GameConstants.GAME_URLS signUp/login (root WebServices, raw JSON: LoginData,
// RegistrationData), Ludo2.RegistrationManager (RequestType.Registration/Login), fruit_dagger
// register_manager/login_manager (WWWForm). Readers: MainMenuController.OnServerResponseFound,
// PlayerProfileManager, FortuneWheelScript, PaymentManager, Ludo2 MainMenuController/
// RegistrationManager/WalletManager/InGameManager, fruit_dagger login/register managers.
// Every answer carries success (1/0, int.Parse), status (true/false), message and, on a refusal,
// response (read when the text contains "response"); a user answer carries every result field those
// readers index (LitJson throws on a missing key), never null, whole numbers for numbers.
'use strict';
const { app, state, seeded, reply } = require('./server');

// First non-empty value among the body's fields, as a trimmed string.
function field(body, ...names) {
  for (const n of names) {
    const v = body && body[n];
    if (v !== undefined && v !== null && String(v).trim() !== '') return String(v).trim();
  }
  return '';
}

const refuse = (res, message) =>
  reply(res, { success: 0, status: false, message, response: message, result: {} });

// The login/sign-up "result" object of a user.
function userResult(u) {
  const w = state.wallets[u.userId];
  return {
    userId: u.userId,
    userName: u.userName,
    name: u.userName,
    emailId: u.email,
    mobile: u.mobile,
    countryName: u.countryName,
    socialId: u.socialId,
    userProfile: u.userProfile,
    fbimgPath: u.userProfile,
    referalCode: u.referalCode,
    referredBy: u.referredBy,
    club_id: u.club_id,
    kycStatus: state.kyc[u.userId].kyc_status,
    mainWallet: w.mainWallet,
    winWallet: w.winWallet,
    bonus2: w.bonus,
    availableBalance: w.mainWallet + w.winWallet,
    referredAmt: w.referredAmt,
    totalWin: u.totalWin,
    totalLoss: u.totalLoss,
    lastSpinDate: u.lastSpinDate,
  };
}

const sameText = (a, b) => a !== '' && a.toLowerCase() === b.toLowerCase();
const allUsers = () => Object.values(state.users);

app.post('/signUp', (req, res) => {
  const b = req.body || {};
  const mobile = field(b, 'mobile', 'mobileNo', 'phone');
  const email = field(b, 'email', 'emailId');
  const socialId = field(b, 'socialId');
  if (!mobile && !email && !socialId) return refuse(res, 'Mobile number is required');
  if (mobile && allUsers().some((u) => u.mobile === mobile)) return refuse(res, 'Mobile already exist');
  if (email && allUsers().some((u) => sameText(u.email, email))) return refuse(res, 'Email already exist');
  if (socialId && allUsers().some((u) => u.socialId === socialId)) return refuse(res, 'Socialid already exits');

  const userId = state.nextUserId++;
  const given = field(b, 'referalCode', 'referralCode');
  const referrer = allUsers().find((u) => sameText(u.referalCode, given));
  const user = {
    userId,
    userName: field(b, 'userName', 'name') || `USER_${userId}`,
    email,
    mobile,
    socialId,
    password: field(b, 'password'),
    countryName: field(b, 'countryName', 'country_name'),
    registrationType: field(b, 'registrationType', 'LoginType') || (socialId ? 'Facebook' : 'phone'),
    club_id: field(b, 'club_id'),
    deviceId: field(b, 'deviceId'),
    referalCode: `R${userId}${String.fromCharCode(65 + (userId % 26))}`,
    referredBy: referrer ? referrer.userId : 0,
    userProfile: '',
    totalWin: 0,
    totalLoss: 0,
    lastSpinDate: '',
    // Social sign-ups have no OTP step.
    verified: !!socialId && !mobile,
    otp: newOtp(),
    createdAt: new Date().toISOString(),
  };
  state.users[userId] = user;
  if (referrer) state.wallets[referrer.userId].referredAmt += state.portal.referralBonus;
  state.wallets[userId] = { mainWallet: 0, winWallet: 0, bonus: 0, referredAmt: 0 };
  state.kyc[userId] = {
    adharCard_no: '', is_aadharVerified: 0, panCard_no: '', is_panVerified: 0, accno: '', acc_holderName: '',
    ifsc: '', bank_name: '', bank_city: '', is_bankVerified: 0, kyc_status: 'Pending',
  };
  reply(res, { success: 1, status: true, message: OTP_SENT, result: userResult(user) });
});

// A new one-time password: four digits from the seeded generator. OTP_SENT is the text Ludo's and the
// fruit game's clients compare a sign-up or resend answer with.
const OTP_SENT = 'OTP is sent on your mobile number, Please verify OTP';
const otpRng = seeded(6); // its own sequence, so OTPs leave the games' draws as they were
function newOtp() { return String(otpRng.int(1000, 9999)); }
const byMobile = (mobile) => allUsers().find((u) => mobile !== '' && (u.mobile === mobile || sameText(u.email, mobile)));

app.post('/OtpVerify', (req, res) => {
  const b = req.body || {};
  const user = byMobile(field(b, 'mobile', 'mobileNo', 'email'));
  if (!user) return refuse(res, 'Data not found');
  if (!user.otp || field(b, 'otp') !== user.otp) return refuse(res, 'Invalid OTP');
  user.verified = true;
  user.otp = '';
  reply(res, { success: 1, status: true, message: 'Otp Verified successfully', result: userResult(user) });
});

app.post('/resendOtp', (req, res) => {
  const user = byMobile(field(req.body, 'mobile', 'mobileNo', 'email'));
  if (!user) return refuse(res, 'Data not found');
  user.otp = newOtp();
  reply(res, { success: 1, status: true, message: OTP_SENT, result: {} });
});

app.post('/changePassword', (req, res) => {
  const b = req.body || {};
  const user = state.users[field(b, 'userId')];
  if (!user) return refuse(res, 'Data not found');
  if (user.password && field(b, 'oldPassword') !== user.password) return refuse(res, 'Old password is incorrect');
  const next = field(b, 'newPassword');
  if (!next || next !== field(b, 'confirmPassword')) return refuse(res, 'New password and confirm password do not match');
  user.password = next;
  reply(res, { success: 1, status: true, message: 'Password changed successfully', result: {} });
});

// MainMenuController.UpdateDeviceID (UpdateDeviceIdData): moves the session to the given device.
app.post('/updateDevice', (req, res) => {
  const b = req.body || {};
  const user = byMobile(field(b, 'email', 'mobile'));
  if (!user) return refuse(res, 'Data not found');
  if (user.password && user.socialId !== field(b, 'password') && field(b, 'password') !== user.password) {
    return refuse(res, 'Incorrect email or password');
  }
  user.deviceId = field(b, 'deviceId');
  reply(res, { success: 1, status: true, message: 'Device Id updated successfully', result: userResult(user) });
});

// The referral bonus a user earned moves to the main wallet.
app.post('/updateReferToBalance', (req, res) => {
  const w = state.wallets[field(req.body, 'userId')];
  if (!w) return refuse(res, 'Data not found');
  w.mainWallet += w.referredAmt;
  w.referredAmt = 0;
  reply(res, { success: 1, status: true, message: 'Referral amount added', result: w });
});

app.post('/login', (req, res) => {
  const b = req.body || {};
  const id = field(b, 'email', 'mobile', 'mobileNo', 'socialId');
  const type = field(b, 'LoginType', 'loginType').toLowerCase();
  if (!id) return refuse(res, 'Data not found');
  const social = type !== '' && type !== 'phone' && type !== 'normal' && type !== 'mobile';
  const user = allUsers().find((u) => (social
    ? u.socialId === id
    : u.mobile === id || sameText(u.email, id)));
  if (!user) return refuse(res, 'Data not found');
  // A user who signed up with a password must give it; phone/OTP and social users have none. Ludo's phone
  // login sends none (null): the OTP it asks for next (sendotp, OtpVerify) guards that login.
  if (!social && user.password && b.password != null && field(b, 'password') !== user.password) {
    return refuse(res, 'Incorrect email or password');
  }
  if (!user.verified) return refuse(res, 'User Not Verified');
  const deviceId = field(b, 'deviceId');
  if (deviceId && user.deviceId && deviceId !== user.deviceId) return refuse(res, 'Device Id not matched');
  if (deviceId) user.deviceId = deviceId;
  reply(res, { success: 1, status: true, message: 'Login successfully', result: userResult(user) });
});


// What the lobby fetches at boot (GlobalGameManager.Start, MainMenuController.CheckAppVersion),
// read with Newtonsoft/LitJson as the shapes below. The portal's content lives in state.portal.
state.portal = {
  bundleVersion: '1',
  notice: 'Welcome to the lobby. Play responsibly.',
  social: {
    facebook_url: 'https://social.example/facebook', youtube_url: 'https://social.example/youtube',
    instagram_url: 'https://social.example/instagram', whatsaap_url: 'https://social.example/whatsapp',
    telegram_url: 'https://social.example/telegram', termsandcnditionurl: 'https://portal.example/terms',
    privacyurl: 'https://portal.example/privacy', shareText: 'Join me and play! My referral code: ',
    website: 'https://portal.example/',
  },
  gateways: [{ id: '1', status: '1', client_status: '1', api_url: 'https://pay.example/pay/', unique_slug: 'upi', extra_data: '[]' }],
  clubs: [{ id: '1', name: 'Club One', email: 'one@club.example' }, { id: '2', name: 'Club Two', email: 'two@club.example' }],
  banners: [],
  popupBanners: [],
  referralBonus: 50,
  app: { version: '1.0', maintainance: 'No', maintainanceMsg: 'The games are under maintenance, please come back later.' },
};
const ok = (result) => ({ success: 1, status: true, message: 'Success', result });

app.get('/getassetsbundleurl', (req, res) => reply(res, { ...ok({}), version: state.portal.bundleVersion }));
app.get('/getsociallink', (req, res) => reply(res, ok(state.portal.social)));
app.get('/getnoticetext', (req, res) => reply(res, ok({ ftbanner_text: state.portal.notice })));
app.post('/getpaymentGatewayes', (req, res) => reply(res, ok(state.portal.gateways)));
app.post('/getclubs', (req, res) => reply(res, ok(state.portal.clubs)));
app.get('/getbannerapi', (req, res) => reply(res, ok(state.portal.banners)));
app.get('/get_popup_bannerapi', (req, res) => reply(res, ok(state.portal.popupBanners)));
app.post('/getSettings', (req, res) => reply(res, ok([state.portal.app])));

module.exports = { field, refuse, userResult, ok, newOtp, OTP_SENT };

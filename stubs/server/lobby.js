// Stand-in server, lobby REST routes (every port): sign-up and login.
// Callers: GameConstants.GAME_URLS signUp/login (root WebServices, raw JSON: LoginData,
// RegistrationData), Ludo2.RegistrationManager (RequestType.Registration/Login), fruit_dagger
// register_manager/login_manager (WWWForm). Readers: MainMenuController.OnServerResponseFound,
// PlayerProfileManager, FortuneWheelScript, PaymentManager, Ludo2 MainMenuController/
// RegistrationManager/WalletManager/InGameManager, fruit_dagger login/register managers.
// Every answer carries success (1/0, int.Parse), status (true/false), message and, on a refusal,
// response (read when the text contains "response"); a user answer carries every result field those
// readers index (LitJson throws on a missing key), never null, whole numbers for numbers.
'use strict';
const { app, state, reply } = require('./server');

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
  };
  state.users[userId] = user;
  state.wallets[userId] = { mainWallet: 0, winWallet: 0, bonus: 0, referredAmt: 0 };
  state.kyc[userId] = {
    adharCard_no: '', is_aadharVerified: 0, panCard_no: '', is_panVerified: 0, accno: '', acc_holderName: '',
    ifsc: '', bank_name: '', bank_city: '', is_bankVerified: 0, kyc_status: 'Pending',
  };
  reply(res, { success: 1, status: true, message: 'User registered successfully', result: userResult(user) });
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
  // A user who signed up with a password must give it; phone/OTP and social users have none.
  if (!social && user.password && field(b, 'password') !== user.password) {
    return refuse(res, 'Incorrect email or password');
  }
  const deviceId = field(b, 'deviceId');
  if (deviceId) user.deviceId = deviceId;
  reply(res, { success: 1, status: true, message: 'Login successfully', result: userResult(user) });
});

module.exports = { field, refuse, userResult };

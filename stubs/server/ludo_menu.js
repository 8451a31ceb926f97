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

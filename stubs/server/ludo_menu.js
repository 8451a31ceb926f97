// Stand-in server, Ludo menu REST routes (every port): what Ludo2's menu side calls through the root
// WebServices (JSON bodies, GameConstants.GAME_URLS) or with its own UnityWebRequest/WWWForm calls
// (Ludo2.GameConstant.GAME_URLS and the hosts written in its files). Users and wallets are the lobby's
// (lobby.js); every answer is computed from that state, and carries each field its reader indexes.
// Readers: Ludo2 MainMenuController, RegistrationManager, WalletManager, addmoney_packahes,
// PayoutManagementScript, TransactionRecord, GameHistory, Refered_Users_, KYCScreenScript, KYCVerification,
// ProfileManager, PlayerProfilleManager, PlayerProfileMenuHandller, LeaderBoard, FortuneWheelScript.
'use strict';
const { app, state, reply } = require('./server');
const { field } = require('./lobby');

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

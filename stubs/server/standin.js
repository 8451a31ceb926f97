// Stand-in server, its own hooks (not a route of the real servers): what only a test or a try may call,
// to set up state that a billing service or an admin would set.
//   POST /standin/credit {userId, mainWallet?, winWallet?, bonus?}  adds to that user's wallets; answers them
//   POST /standin/otp {mobile}  the OTP the server made for that user
//   POST /standin/settings {version?, maintainance?, maintainanceMsg?, spinWheelTimer?}  what the admin sets
//   POST /standin/kyc {userId, kyc_status?, is_aadharVerified?, ...}  the admin's KYC review
//   POST /standin/game {userId, gameType, betValue, isWin, winOrLossAmount}  a finished game and its wallet row, as a game server
//     records them (lobby_services.js recordGame; a loss loses betValue)
'use strict';
const { app, state, reply } = require('./server');
const { recordGame } = require('./lobby_services');

app.post('/standin/credit', (req, res) => {
  const b = req.body || {};
  const w = state.wallets[b.userId];
  if (!w) return reply(res, { success: 0, status: false, message: 'no such user' });
  for (const k of ['mainWallet', 'winWallet', 'bonus']) w[k] += Number(b[k] || 0);
  reply(res, { success: 1, status: true, result: w });
});

app.post('/standin/otp', (req, res) => {
  const mobile = String((req.body || {}).mobile || '');
  const user = Object.values(state.users).find((u) => u.mobile === mobile);
  if (!user) return reply(res, { success: 0, status: false, message: 'no such user' });
  reply(res, { success: 1, status: true, otp: user.otp });
});

app.post('/standin/settings', (req, res) => {
  const b = req.body || {};
  for (const k of ['version', 'maintainance', 'maintainanceMsg', 'spinWheelTimer']) if (b[k] !== undefined) state.portal.app[k] = b[k];
  reply(res, { success: 1, status: true, result: state.portal.app });
});

// What the admin's KYC review and a game server would set: KYC fields of a user; a finished game (state.bets).
app.post('/standin/kyc', (req, res) => {
  const b = req.body || {};
  const kyc = state.kyc[b.userId];
  if (!kyc) return reply(res, { success: 0, status: false, message: 'no such user' });
  for (const [k, v] of Object.entries(b)) if (k !== 'userId') kyc[k] = v;
  reply(res, { success: 1, status: true, result: kyc });
});
app.post('/standin/game', (req, res) => {
  const b = req.body || {};
  const game = recordGame(b.userId, String(b.gameType), Number(b.betValue), b.isWin === 'Win' ? Number(b.winOrLossAmount) : 0);
  if (!game) return reply(res, { success: 0, status: false, message: 'no such user' });
  reply(res, { success: 1, status: true, result: game });
});

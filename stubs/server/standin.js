// Stand-in server, its own hooks (not a route of the real servers): what only a test or a try may call,
// to set up state that a billing service or an admin would set.
//   POST /standin/credit {userId, mainWallet?, winWallet?, bonus?}  adds to that user's wallets; answers them
//   POST /standin/otp {mobile}  the OTP the server made for that user
//   POST /standin/settings {version?, maintainance?, maintainanceMsg?, spinWheelTimer?}  what the admin sets
'use strict';
const { app, state, reply } = require('./server');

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

// Stand-in server, the lobby's services (every port): add cash (a manual payment's proof), the daily bonus,
// the fortune wheel, the leaderboard, the referral dashboard and the push token; the banners the lobby shows.
// Users and wallets are the lobby's (lobby.js, which also serves the payment gateways, social links, notice,
// banners and clubs; ludo_menu.js serves the coin packages). Nothing is ever paid: a payment proof is recorded
// as a pending deposit. A bonus or a wheel prize is credited to the wallet; the boards are built from the
// finished games the game servers recorded (state.bets).
// Callers: menual_payment_controller, daily_bonus, root FortuneWheelScript (RequestType.GetSpinWheelPrizes and
// AddRewardCoins, JSON), LeaderboardScreen (RequestType.Leaderboard), referral_code_screen (ServicesUrl.rank_new),
// FireBaseAnalyticsIntegration and MainMenuController.savetocken (updateDeviceToken).
// Hooks only tests and tries call (what the admin or an earlier day would have set):
//   POST /standin/gateway {unique_slug}  that payment gateway is the one turned on
//   POST /standin/dailybonus {userId, date}  the time of the user's last daily bonus claim
//   POST /standin/user {userId}  the user's record as the server keeps it
'use strict';
const { app, state, reply } = require('./server');
const { field, refuse, ok } = require('./lobby');

const HOUR = 3600 * 1000;
const PNG = Buffer.from([0x89, 0x50, 0x4e, 0x47]);
const isPng = (base64) => Buffer.from(base64, 'base64').subarray(0, 4).equals(PNG);

function record(userId, row) {
  const created = new Date().toISOString();
  state.transactions.push({ userId: Number(userId), created, time: created, orderId: '', status: 'Success', ...row });
}

// What the admin sets: the manual UPI gateway (off until turned on), the banners, the bonus of each day of the
// daily streak and the fortune wheel's fifteen prizes.
state.portal.gateways.push({ id: '2', status: '1', client_status: '0', api_url: '', unique_slug: 'manual',
  extra_data: JSON.stringify([{ key: 'upi_id', value: 'lobby.pay@upi' }, { key: 'qr_code', value: 'http://portal.example:3001/uploads/upi_qr.png' }]) });
state.portal.banners = [1, 2].map((id) => ({ banner_id: id, banner_image: `http://portal.example:3001/uploads/banner${id}.png`, banner_tt: `Offer ${id}` }));
state.portal.popupBanners = [{ banner_id: 1, banner_image: 'http://portal.example:3001/uploads/popup1.png', banner_tt: 'Welcome offer' }];
state.portal.dailyBonus = [10, 20, 30, 40, 50, 60, 100];
state.portal.spinPrizes = [0, 10, 5, 50, 0, 20, 100, 0, 10, 25, 0, 5, 200, 0, 15];

app.post('/standin/gateway', (req, res) => {
  const slug = field(req.body, 'unique_slug');
  for (const g of state.portal.gateways) g.client_status = g.unique_slug === slug ? '1' : '0';
  reply(res, ok(state.portal.gateways));
});

// menual_payment_controller.upload_screenshot (form userId, amount, remark: the UPI transaction id, image: the
// screenshot as base64 PNG). A transaction id already sent is refused as the database's unique key would.
app.post('/paymentrequest', (req, res) => {
  const b = req.body || {};
  const userId = field(b, 'userId');
  const remark = field(b, 'remark');
  const amount = Number(field(b, 'amount'));
  const no = (message) => reply(res, { success: 0, status: false, message });
  if (!state.users[userId]) return no('Invalid User');
  if (!(amount > 0)) return no('Please enter valid amount');
  if (!remark || !isPng(field(b, 'image'))) return no('Please upload the payment screenshot');
  if (state.transactions.some((t) => t.category === 'manual' && t.orderId === remark)) {
    return no(`ER_DUP_ENTRY: Duplicate entry '${remark}' for key 'remark'`);
  }
  record(userId, { type: 'Deposit', category: 'manual', amount, orderId: remark, status: 'Pending' });
  reply(res, { success: 1, status: true, message: 'Payment request received' });
});

// daily_bonus (forms): the last claim, and a claim of one day's bonus to the bonus wallet, once in 24 hours.
app.post('/getDailyBonus_Date', (req, res) => {
  const u = state.users[field(req.body, 'userId')];
  if (!u) return reply(res, { status: false, message: 'Invalid User', data: [] });
  reply(res, { status: true, message: 'Success', data: [{ last_daily_bonus_date: u.lastDailyBonusDate || null }] });
});

app.post('/standin/dailybonus', (req, res) => {
  const u = state.users[field(req.body, 'userId')];
  if (!u) return refuse(res, 'Invalid User');
  u.lastDailyBonusDate = field(req.body, 'date');
  reply(res, ok({ last_daily_bonus_date: u.lastDailyBonusDate }));
});

app.post('/transferamount_daily_bonus', (req, res) => {
  const userId = field(req.body, 'userId');
  const u = state.users[userId];
  const amount = Number(field(req.body, 'amount'));
  if (!u) return refuse(res, 'Invalid User');
  if (u.lastDailyBonusDate && Date.now() - Date.parse(u.lastDailyBonusDate) < 24 * HOUR) return refuse(res, 'You have already earned your todays bonus');
  if (!state.portal.dailyBonus.includes(amount)) return refuse(res, 'Invalid bonus amount');
  u.lastDailyBonusDate = new Date().toISOString();
  state.wallets[userId].bonus += amount;
  record(userId, { type: 'Daily Bonus', amount });
  reply(res, { success: 1, status: true, message: 'Bonus Added successfully', result: state.wallets[userId] });
});

// Root FortuneWheelScript: the prizes (GetSpinWheelPrizes "{}"), and a prize of the wheel (AddRewardCoins
// {userId, coins}) credited to the main wallet once in 24 hours; the login answer's lastSpinDate is its time.
app.post('/getSpinPrices', (req, res) => reply(res, ok(state.portal.spinPrizes.map((value) => ({ value })))));

app.post('/addSpinWheel', (req, res) => {
  const userId = field(req.body, 'userId');
  const u = state.users[userId];
  const coins = Number(field(req.body, 'coins'));
  if (!u) return refuse(res, 'Invalid User');
  if (u.lastSpinDate && Date.now() - Date.parse(u.lastSpinDate) < 24 * HOUR) return refuse(res, 'You can spin the wheel once a day');
  if (!state.portal.spinPrizes.includes(coins)) return refuse(res, 'Invalid prize');
  u.lastSpinDate = new Date().toISOString();
  state.wallets[userId].mainWallet += coins;
  if (coins > 0) record(userId, { type: 'Spin Wheel', amount: coins });
  reply(res, { success: 1, status: true, message: coins > 0 ? `Congratulations! ${coins} coins are added to your wallet` : 'Better luck next time!', result: {} });
});

// A finished game of a user, written where each stand-in table settles one (betgames.js for each round with
// the user's bets, fruit.js, ludo_game.js, teenpatti.js, POST /standin/game): stake betValue, winAmt paid (0 is a
// loss, which loses the stake). Its row in state.bets is what the boards, GetGameHistory and Ludo's
// GameHistory read {userId, tableId, gameType, betValue, isWin, winOrLossAmount, dateAndTime}; its wallet row
// what both transaction lists read (the lobby's gameName/game, amount, coins on a ludo or FRUITCUTTER row, and
// type "1" for a loss; Ludo's isWin, betvalue and coins; coins is the net win, both in whole numbers). gameType is the name the lobby's list knows ("7UPDOWN", "DVST"...).
function recordGame(userId, gameType, betValue, winAmt) {
  if (!state.users[userId]) return null;
  const win = winAmt > 0;
  const game = { userId: Number(userId), tableId: state.bets.length + 1, gameType, betValue, isWin: win ? 'Win' : 'Loss',
    winOrLossAmount: win ? winAmt : betValue, dateAndTime: new Date().toISOString() };
  state.bets.push(game);
  record(userId, { game: gameType.toLowerCase(), gameName: gameType, type: win ? '2' : '1', tableId: game.tableId, isWin: game.isWin,
    betvalue: Math.round(betValue), coins: win ? Math.round(winAmt) - Math.round(betValue) : 0, amount: game.winOrLossAmount, subusers: [] });
  return game;
}
module.exports = { recordGame };

// The boards: each game's winnings per user from state.bets (the rows of recordGame; the casino's own
// {game, bet, win}).
const BOARDS = [['dvst', /dragon|dvst|dvt/], ['andarbahar', /andar/], ['sevenupdown', /7up|seven/], ['rummy', /rummy/],
  ['teenpatti', /teen/], ['ludo', /ludo/], ['aviator', /aviator/], ['car_roulette', /car/], ['roulette', /roulette/],
  ['fruit_cutter', /fruit/], ['dreamcatcher', /dream/]];
const boardOf = (g) => (BOARDS.find(([, re]) => re.test(String(g.gameType || g.game || g.gameName || '').toLowerCase())) || [])[0];
const won = (g) => ('win' in g ? Number(g.win) || 0 : g.isWin === 'Win' ? Number(g.winOrLossAmount) || 0 : 0);

// Users by their winnings among the rows, highest first: [{userId, name, amount}].
function ranking(rows) {
  const totals = {};
  for (const g of rows) if (state.users[g.userId]) totals[g.userId] = (totals[g.userId] || 0) + won(g);
  return Object.entries(totals).sort((a, b) => b[1] - a[1])
    .map(([userId, amount]) => ({ userId: Number(userId), name: state.users[userId].userName, amount }));
}

app.post('/leaderboard_new', (req, res) => {
  const data = {};
  for (const [key] of BOARDS) {
    data[key] = ranking(state.bets.filter((g) => boardOf(g) === key))
      .map((r, i) => ({ amt: String(r.amount), name: r.name, rank: i + 1, userId: r.userId }));
  }
  reply(res, { success: 1, status: true, message: 'Success', data });
});

// referral_code_screen (form userId): the users who signed up with the user's code, the referral bonus each
// earned (lobby.js state.portal.referralBonus, on the day they signed up) and the top 50 winners of all games.
app.post('/rank_new', (req, res) => {
  const userId = Number(field(req.body, 'userId'));
  if (!state.users[userId]) return reply(res, { status: false, message: 'Invalid User', data: {} });
  const bonus = state.portal.referralBonus;
  const team = Object.values(state.users).filter((u) => u.referredBy === userId);
  const day = (iso, back) => new Date(iso).toDateString() === new Date(Date.now() - back * 24 * HOUR).toDateString();
  reply(res, { status: true, message: 'Success', data: {
    totalreferralcount: team.length,
    yesterdaybonus: team.filter((u) => day(u.createdAt, 1)).length * bonus,
    totalbonus: team.length * bonus,
    direactteam: team.map((u) => ({ UserId: String(u.userId), name: u.userName, today: String(day(u.createdAt, 0) ? bonus : 0), total: String(bonus) })),
    top_50_all_game: ranking(state.bets).slice(0, 50).map((r) => ({ UserId: String(r.userId), name: r.name, amount: String(r.amount) })),
    mybonus: team.map((u) => ({ date: u.createdAt, bonus: String(bonus) })),
  } });
});

// The push token of the user's device (form user_id, device_token).
app.post('/updateDeviceToken', (req, res) => {
  const u = state.users[field(req.body, 'user_id')];
  if (!u || !field(req.body, 'device_token')) return refuse(res, 'Invalid User');
  u.deviceToken = field(req.body, 'device_token');
  reply(res, { success: 1, status: true, message: 'Device token updated', result: {} });
});

app.post('/standin/user', (req, res) => {
  const u = state.users[field(req.body, 'userId')];
  if (!u) return refuse(res, 'Invalid User');
  reply(res, ok({ ...u, wallet: state.wallets[u.userId] }));
});

// Stand-in server, casino roulette (casino_roulette namespace): NOT the real game server, a plain
// stand-in that lets the casino scripts play a table. The casino's users and wallets are the lobby's
// (state.users / state.wallets); the client's amount is mainWallet + winWallet, and a tenth of each
// chip comes from the bonus while it covers it (MakeBet.AllButton_Click).
// REST (every port; the client's base is TestSocketIO.MyIP): POST /api/auth/login {email, password},
// POST /api/auth {name, email, mobile, password, deviceId}, GET /api/auth/me, PUT
// /api/auth/updatepassword {currentPassword, newPassword}, PUT /api/auth/updatedetails {name, music,
// sound, avtarId, vibration} (Bearer token = the user id; answers RegisterData {success, token, data}),
// GET /api/minmax, GET /api/history, POST /api/withdraw {mobile, user, amount, withdrawType}, POST
// /api/auth/paymentrequest (a payment proof: recorded, never paid), GET /api/payment (a page, never pays).
// Socket on 3012 (GameConstants.casino_socket_url). Client events: join {token, gameType 12|36},
// placeBet / useramount {userId, betAmount (negative), position, roomId}, removeBet {..., betAmount},
// winAmount {winAmount, userId, roomId}, leaveRoom {userId, roomId}. Every answer goes out as "res"
// {en, data}: join {users: {userId: {roomId, name, avtarId}}} to the table, lastfive "a,b,c,d,e"
// (newest last), result n (0-36 and 00 as 37 on the 36 table, 0-12 on the 12 table), placeBet /
// removeBet {position} to the others (a number, as MakeBet reads it; undo sends it as text), totalamount
// (the player's stake this round), updatewallet (main + win), disconnect (the user id that left).
// Rounds: bets for ROUND_SECONDS, then the number, then ROUND_SECONDS more for the wheel.
'use strict';
const { app, game, state, seeded, settings, reply } = require('./server');

const PORT = 3012;
const SEATS = 5;
const MIN_BET = 10;
const MAX_BET = 50000;
const money = (w) => w.mainWallet + w.winWallet;

// The user of a request: Bearer token (the user id) or a body/query field.
function userOf(req, ...names) {
  const auth = String(req.get('Authorization') || '').replace(/^Bearer\s+/i, '').trim();
  let id = auth;
  for (const n of names) if (!id && req.body && req.body[n] !== undefined) id = String(req.body[n]);
  return state.users[id] || null;
}

function registerData(u, success = true) {
  if (!u) return { success: false, token: '', data: null };
  const w = state.wallets[u.userId];
  return {
    success,
    token: String(u.userId),
    data: {
      _id: String(u.userId), name: u.userName, email: u.email, mobile: u.mobile, password: '',
      avtarId: u.avtarId || 1, totalGamesPlayed: u.casinoPlayed || 0, won: u.casinoWon || 0,
      loss: u.casinoLost || 0, music: u.music === undefined ? 1 : u.music, sound: u.sound === undefined ? 1 : u.sound,
      vibration: u.vibration || 0, amount: Math.floor(money(w)), isLogin: 1, deviceId: u.deviceId || '',
    },
  };
}

app.post('/api/auth/login', (req, res) => {
  const b = req.body || {};
  const email = String(b.email || '').trim().toLowerCase();
  const u = Object.values(state.users).find((x) => x.email && x.email.toLowerCase() === email);
  if (!u || !email || u.password !== String(b.password || '')) return reply(res, { success: false, token: '', data: null });
  reply(res, registerData(u));
});

// Sign-up through the lobby's own route, so the user has the lobby's wallet and KYC records (routed anew:
// lobby.js may have been loaded first).
app.post('/api/auth', (req, res) => {
  const b = req.body || {};
  if (!b.name || !b.email || !b.password) return reply(res, { success: false, token: '', data: null });
  req.url = '/signUp';
  req.body = { userName: b.name, email: b.email, mobile: b.mobile, password: b.password, deviceId: b.deviceId };
  const send = res.send.bind(res);
  res.send = (text) => {
    const answer = JSON.parse(text);
    res.send = send;
    return reply(res, answer.status ? registerData(state.users[answer.result.userId]) : { success: false, token: '', data: null });
  };
  app.handle(req, res);
});

// Teen Patti's client asks the same path on its own port (teenpatti.js); the casino's comes to MyIP's.
app.get('/api/auth/me', (req, res, next) => (req.socket.localPort === 5000 ? reply(res, registerData(userOf(req))) : next()));

app.put('/api/auth/updatepassword', (req, res) => {
  const u = userOf(req);
  const b = req.body || {};
  if (!u || u.password !== String(b.currentPassword || '') || String(b.newPassword || '').length < 6) {
    res.status(400);
    return reply(res, { success: false, error: 'Password is incorrect' });
  }
  u.password = String(b.newPassword);
  reply(res, { success: true, error: '' });
});

app.put('/api/auth/updatedetails', (req, res) => {
  const u = userOf(req);
  if (!u) return reply(res, registerData(null));
  const b = req.body || {};
  if (b.name) u.userName = String(b.name);
  for (const k of ['avtarId', 'music', 'sound', 'vibration']) if (b[k] !== undefined && b[k] !== '') u[k] = parseInt(b[k], 10) || 0;
  reply(res, registerData(u));
});

// Bet limits and the bank/UPI details shown for a manual deposit (placeholders, nothing is paid).
app.get('/api/minmax', (req, res) => reply(res, {
  minValue: MIN_BET, maxValue: MAX_BET, HOLDER_NAME: 'Stand-in Holder', BRANCH_NAME: 'Stand-in Branch',
  BANK_NAME: 'Stand-in Bank', IFSC: 'STND0000001', ACC_NO: '000000000000', UPI_ID: 'standin@upi',
  GPAY_NO: '0000000000', PHONEPAY_NO: '0000000000',
}));

app.get('/api/history', (req, res) => {
  const u = userOf(req);
  if (!u) return reply(res, { success: false, userHistory: [] });
  const userHistory = state.bets.filter((b) => b.game === 'casino_roulette' && b.userId === u.userId);
  reply(res, { success: true, userHistory });
});

// A withdrawal request: 500 to 20000, within the winnings and deposits; the amount is held back.
app.post('/api/withdraw', (req, res) => {
  const b = req.body || {};
  let id = '';
  try { id = String(JSON.parse(b.user).id); } catch (e) { id = ''; }
  const u = state.users[id];
  const amount = parseInt(b.amount, 10);
  const w = u && state.wallets[u.userId];
  if (!w || !(amount >= 500 && amount <= 20000) || amount > money(w)) return reply(res, { success: false, message: 'Withdraw refused' });
  const fromWin = Math.min(w.winWallet, amount);
  w.winWallet -= fromWin;
  w.mainWallet -= amount - fromWin;
  state.transactions.push({ userId: u.userId, type: 'withdraw', amount, mode: String(b.withdrawType || ''), mobile: String(b.mobile || ''), status: 'Pending', at: new Date().toISOString() });
  reply(res, { success: true, message: 'Request Submitted Successfully.' });
});

// A manual deposit's proof: kept for an admin; no money moves.
app.post('/api/auth/paymentrequest', (req, res) => {
  const b = req.body || {};
  const files = (req.files || []).map((f) => f.originalname);
  state.transactions.push({ userId: Number(b.userid) || 0, type: 'paymentrequest', files, status: 'Pending', at: new Date().toISOString() });
  reply(res, { success: true, message: 'Payment proof received' });
});

app.get('/api/payment', (req, res) => res.type('text/html').send('<html><body>Payment gateway stand-in: nothing is paid.</body></html>'));

// ---- The table ----
const rooms = {};
let nextRoom = 1;
const send = (socket, en, data) => socket.emit('res', { en, data });

function tableOf(room) {
  const users = {};
  for (const [id, p] of room.players) users[id] = { roomId: room.id, name: p.name, avtarId: p.avtarId };
  return { users };
}

function broadcast(room, en, data, except) {
  for (const p of room.players.values()) if (p.socket !== except) send(p.socket, en, data);
}

function openRoom(gameType) {
  const id = `casino${gameType}-${nextRoom++}`;
  const rng = seeded(1000 + nextRoom);
  const draw = () => (gameType === 36 ? rng.int(0, 37) : rng.int(0, 12));
  const room = { id, gameType, players: new Map(), draw, history: [draw(), draw(), draw(), draw(), draw()], round: 1 };
  const ms = Math.max(settings.roundSeconds, 0.5) * 1000;
  const bet = () => {
    room.timer = setTimeout(() => {
      room.number = room.draw();
      broadcast(room, 'result', room.number);
      room.timer = setTimeout(() => {
        room.history.push(room.number);
        room.history = room.history.slice(-5);
        for (const p of room.players.values()) p.stake = 0;
        room.round++;
        broadcast(room, 'lastfive', room.history.join(','));
        bet();
      }, ms);
    }, ms);
  };
  bet();
  rooms[id] = room;
  return room;
}

function leave(socket) {
  const room = rooms[socket.data.casinoRoom];
  if (!room) return;
  const id = socket.data.casinoUser;
  room.players.delete(id);
  socket.data.casinoRoom = null;
  broadcast(room, 'disconnect', id);
  if (room.players.size === 0) { clearTimeout(room.timer); delete rooms[room.id]; }
}

// Takes a chip from the wallet as the client does: a tenth from the bonus while it covers it.
function charge(w, chip) {
  const part = Math.floor(chip / 10);
  if (w.bonus >= part) { w.bonus -= part; chip -= part; } else { w.mainWallet += w.bonus; w.bonus = 0; }
  const fromMain = Math.min(w.mainWallet, chip);
  w.mainWallet -= fromMain;
  w.winWallet -= chip - fromMain;
}

game(PORT, (io) => io.on('connection', (socket) => {
  const mine = (b) => socket.data.casinoRoom && b && String(b.userId) === socket.data.casinoUser;
  const room = () => rooms[socket.data.casinoRoom];
  const wallet = () => state.wallets[socket.data.casinoUser];

  socket.on('join', (b) => {
    const gameType = Number(b && b.gameType);
    const u = b && state.users[String(b.token)];
    if (!u || (gameType !== 12 && gameType !== 36)) return;
    leave(socket);
    const r = Object.values(rooms).find((x) => x.gameType === gameType && x.players.size < SEATS) || openRoom(gameType);
    socket.data.casinoRoom = r.id;
    socket.data.casinoUser = String(u.userId);
    r.players.set(String(u.userId), { socket, name: u.userName, avtarId: u.avtarId || 1, stake: 0, bets: [] });
    broadcast(r, 'join', tableOf(r));
    send(socket, 'lastfive', r.history.join(','));
  });

  socket.on('placeBet', (b) => {
    if (!mine(b)) return;
    const p = room().players.get(socket.data.casinoUser);
    p.bets.push({ position: String(b.position), amount: -Number(b.betAmount) });
    broadcast(room(), 'placeBet', { position: b.position }, socket);
  });

  socket.on('useramount', (b) => {
    if (!mine(b)) return;
    const w = wallet();
    const chip = -Number(b.betAmount);
    const p = room().players.get(socket.data.casinoUser);
    if (!(chip > 0) || chip > money(w) + w.bonus) return send(socket, 'updatewallet', Math.floor(money(w)));
    charge(w, chip);
    p.stake += chip;
    send(socket, 'totalamount', p.stake);
  });

  socket.on('removeBet', (b) => {
    if (!mine(b)) return;
    const p = room().players.get(socket.data.casinoUser);
    const i = p.bets.map((x) => x.position).lastIndexOf(String(b.position));
    if (i < 0) return;
    const chip = p.bets.splice(i, 1)[0].amount;
    const w = wallet();
    w.bonus += Math.floor(chip / 10);
    w.mainWallet += chip - Math.floor(chip / 10);
    p.stake -= chip;
    broadcast(room(), 'removeBet', { position: Number(b.position) }, socket);
    send(socket, 'totalamount', p.stake);
  });

  socket.on('winAmount', (b) => {
    if (!mine(b)) return;
    const r = room();
    const p = r.players.get(socket.data.casinoUser);
    const win = Math.max(0, Number(b.winAmount) || 0);
    const u = state.users[socket.data.casinoUser];
    wallet().winWallet += win;
    const bet = p.bets.reduce((s, x) => s + x.amount, 0);
    if (bet > 0) {
      u.casinoPlayed = (u.casinoPlayed || 0) + 1;
      if (win > bet) u.casinoWon = (u.casinoWon || 0) + 1; else u.casinoLost = (u.casinoLost || 0) + 1;
      state.bets.push({ game: 'casino_roulette', userId: u.userId, roomId: r.id, round: r.round, number: r.number, bet, win, at: new Date().toISOString() });
    }
    p.bets = [];
    send(socket, 'updatewallet', Math.floor(money(wallet())));
  });

  socket.on('leaveRoom', (b) => { if (mine(b)) leave(socket); });
  socket.on('disconnect', () => leave(socket));
}));

// Stand-in server, the fruit game (fruit_dagger). Not the real game server.
// REST (every port): POST /getRoomDetails_fruit -> {status, result: [{roomId, roomTitle, entryFee,
//   commision, isPrivate}]}, the fruit tables (fruit_room_managment, room_management).
// Socket game on port 3011 (SocketController), shared with spin to win: only the events below are
// handled, and only with the fields the fruit client sends. Every answer is the event "res" with one
// object {en, data, status} (the client reads it as [{en, data, status}]).
//   join {userid, betid}: betid is a table's roomId. The user (signed up, wallet >= entry fee) waits
//     for an opponent at that table: res join {users: [{userid, roomId, name}], gameStarted: "0"}.
//     The second joiner makes the match: both wallets pay the entry fee (mainWallet, then winWallet),
//     and both get res join with the match's roomId and gameStarted "1". A join while the user's match
//     runs puts the new socket back into it. A refusal is a sessionMessage {message}.
//   remTime {time}: the match's seconds left, one a second from settings.roundSeconds (ROUND_SECONDS).
//   scoreupdate {userid, roomId, isBom, Totalscore}: the player's score; res getplayerscore
//     {allusers: {<userid>: {totalScore}}} to the match. isBom 1: that player's game is over.
//   At time 0, or when every player's game is over: res getWinner {allusers: [{userid, isWin, name,
//     totalScore, WinningAmt, avatar}]}: the highest score wins the table's winning amount (2 x entry
//     less the commission), paid into winWallet; a draw refunds the entry fees.
//   jointourna {userid, tournaid}: the player enters an announced tournament and gets res
//     getRemTimeTourna {remTime} each second until it starts; then res finalstartournament
//     {users: [{userid, roomId, name}]}: status 1 and the match runs as above (the prize to the winner),
//     or status 0 when fewer than two players came.
// Menu sockets (Menusocket, port 3001) say they are the fruit menu with getPendingMatches {userId} (sent
// on connect, as GlobalGameManager.Request_show_window asks); a tournament announced to them is res
// getRemTimeTourna {TournaId, remTime}.
// Hook (tests and tries only; an admin schedules tournaments): POST /standin/fruitTournament
//   {seconds?, prize?} announces a tournament starting in that many seconds (default 10); answers it.
'use strict';
const { app, game, ios, state, settings, reply } = require('./server');
const { recordGame } = require('./lobby_services');

const fruit = {
  rooms: [
    { roomId: '1', roomTitle: 'Starter', entryFee: 10, commision: 10, isPrivate: 'No' },
    { roomId: '2', roomTitle: 'Silver', entryFee: 50, commision: 10, isPrivate: 'No' },
    { roomId: '3', roomTitle: 'Gold', entryFee: 100, commision: 10, isPrivate: 'No' },
    { roomId: '4', roomTitle: 'Friends', entryFee: 20, commision: 5, isPrivate: 'Yes' },
  ],
  waiting: {}, // table roomId -> {userid, socket}
  matches: {}, // match roomId -> match
  playing: {}, // userid -> match roomId, while the match runs
  tournaments: {},
  menus: new Map(), // menu socket -> userId
  next: 1,
};

const send = (target, en, data, status = 1) => target.emit('res', { en, data, status });
const str = (v) => (v === undefined || v === null ? '' : String(v).trim());
const avatar = (u) => u.userProfile || `http://game-server.example:3001/profile/${u.userId}.png`;

app.post('/getRoomDetails_fruit', (req, res) => {
  reply(res, { success: 1, status: true, message: 'Room details', result: fruit.rooms });
});

function pay(userId, amount) {
  const w = state.wallets[userId];
  const fromMain = Math.min(w.mainWallet, amount);
  w.mainWallet -= fromMain;
  w.winWallet -= amount - fromMain;
}

// A match of the given players ({userid, socket}); entry is what each paid, winning the winner's prize.
function startMatch(players, entry, winning, table) {
  const match = {
    roomId: `FRUIT-${fruit.next++}`, table, entry, winning, remaining: settings.roundSeconds, over: false,
    players: {},
  };
  for (const p of players) {
    match.players[p.userid] = { userid: p.userid, score: 0, done: false };
    fruit.playing[p.userid] = match.roomId;
    p.socket.join(match.roomId);
  }
  fruit.matches[match.roomId] = match;
  match.emit = (en, data, status) => send(ios[3011].to(match.roomId), en, data, status);
  match.timer = setInterval(() => {
    match.remaining -= 1;
    match.emit('remTime', { time: match.remaining });
    if (match.remaining <= 0) finish(match);
  }, 1000);
  return match;
}

const usersOf = (match) => Object.keys(match.players).map((userid) => ({
  userid, roomId: match.roomId, name: state.users[userid].userName,
}));

function finish(match) {
  if (match.over) return;
  match.over = true;
  clearInterval(match.timer);
  const players = Object.values(match.players);
  const best = Math.max(...players.map((p) => p.score));
  const leaders = players.filter((p) => p.score === best);
  const winner = leaders.length === 1 ? leaders[0].userid : null;
  const allusers = players.map((p) => {
    const u = state.users[p.userid];
    const won = p.userid === winner;
    const amount = won ? match.winning : 0;
    if (won) state.wallets[p.userid].winWallet += amount;
    if (!winner) state.wallets[p.userid].mainWallet += match.entry;
    recordGame(u.userId, 'FRUITCUTTER', match.entry, amount);
    delete fruit.playing[p.userid];
    return { userid: p.userid, isWin: won ? 1 : 0, name: u.userName, totalScore: p.score, WinningAmt: amount, avatar: avatar(u) };
  });
  match.emit('getWinner', { allusers });
}

function join(socket, d) {
  const userid = str(d && d.userid);
  const betid = str(d && d.betid);
  const user = state.users[userid];
  const table = fruit.rooms.find((r) => r.roomId === betid);
  if (!user || !table) return socket.emit('sessionMessage', { message: 'No such user or table' });
  const running = fruit.matches[fruit.playing[userid]];
  if (running) {
    socket.join(running.roomId);
    return send(socket, 'join', { users: usersOf(running), gameStarted: '1' });
  }
  const w = state.wallets[userid];
  if (w.mainWallet + w.winWallet < table.entryFee) return socket.emit('sessionMessage', { message: 'insufficient balance.' });
  const other = fruit.waiting[betid];
  if (!other || other.userid === userid || other.socket.disconnected) {
    fruit.waiting[betid] = { userid, socket };
    return send(socket, 'join', { users: [{ userid, roomId: `WAIT-${betid}`, name: user.userName }], gameStarted: '0' });
  }
  delete fruit.waiting[betid];
  const ow = state.wallets[other.userid];
  if (ow.mainWallet + ow.winWallet < table.entryFee) {
    fruit.waiting[betid] = { userid, socket };
    other.socket.emit('sessionMessage', { message: 'insufficient balance.' });
    return send(socket, 'join', { users: [{ userid, roomId: `WAIT-${betid}`, name: user.userName }], gameStarted: '0' });
  }
  pay(other.userid, table.entryFee);
  pay(userid, table.entryFee);
  const winning = 2 * table.entryFee - (2 * table.entryFee * table.commision) / 100;
  const match = startMatch([other, { userid, socket }], table.entryFee, winning, table.roomId);
  match.emit('join', { users: usersOf(match), gameStarted: '1' });
  match.emit('remTime', { time: match.remaining });
}

function scoreUpdate(d) {
  const match = fruit.matches[str(d && d.roomId)];
  const player = match && match.players[str(d.userid)];
  const score = Number(d && d.Totalscore);
  if (!player || match.over || !Number.isInteger(score)) return;
  player.score = score;
  if (Number(d.isBom) === 1) player.done = true;
  const allusers = {};
  for (const p of Object.values(match.players)) allusers[p.userid] = { totalScore: p.score };
  match.emit('getplayerscore', { allusers });
  if (Object.values(match.players).every((p) => p.done)) finish(match);
}

function joinTournament(socket, d) {
  const t = fruit.tournaments[str(d && d.tournaid)];
  const userid = str(d && d.userid);
  if (!t || t.started || !state.users[userid]) return socket.emit('sessionMessage', { message: 'No such tournament' });
  t.players.set(userid, { userid, socket });
  send(socket, 'getRemTimeTourna', { remTime: t.remTime });
}

function startTournament(t) {
  t.started = true;
  const players = [...t.players.values()].filter((p) => !p.socket.disconnected);
  if (players.length < 2) {
    for (const p of players) send(p.socket, 'finalstartournament', { users: [{ userid: p.userid, roomId: '', name: state.users[p.userid].userName }] }, 0);
    return;
  }
  const match = startMatch(players, 0, t.prize, t.id);
  match.emit('finalstartournament', { users: usersOf(match) });
  match.emit('remTime', { time: match.remaining });
}

app.post('/standin/fruitTournament', (req, res) => {
  const b = req.body || {};
  const t = {
    id: `TOURNA-${fruit.next++}`, remTime: Number(b.seconds) > 0 ? Math.round(Number(b.seconds)) : 10,
    prize: Number(b.prize) > 0 ? Number(b.prize) : 0, players: new Map(), started: false,
  };
  fruit.tournaments[t.id] = t;
  for (const socket of fruit.menus.keys()) send(socket, 'getRemTimeTourna', { TournaId: t.id, remTime: t.remTime });
  t.timer = setInterval(() => {
    t.remTime -= 1;
    for (const p of t.players.values()) send(p.socket, 'getRemTimeTourna', { remTime: t.remTime });
    if (t.remTime <= 0) { clearInterval(t.timer); startTournament(t); }
  }, 1000);
  reply(res, { success: 1, status: true, result: { TournaId: t.id, remTime: t.remTime, prize: t.prize } });
});

game(3011, (io) => {
  io.on('connection', (socket) => {
    socket.on('join', (d) => join(socket, d));
    socket.on('scoreupdate', (d) => scoreUpdate(d));
    socket.on('jointourna', (d) => joinTournament(socket, d));
    socket.on('disconnect', () => {
      for (const [betid, w] of Object.entries(fruit.waiting)) if (w.socket === socket) delete fruit.waiting[betid];
    });
  });
});

game(3001, (io) => {
  io.on('connection', (socket) => {
    socket.on('getPendingMatches', (d) => { if (d && d.userId !== undefined) fruit.menus.set(socket, str(d.userId)); });
    socket.on('disconnect', () => fruit.menus.delete(socket));
  });
});

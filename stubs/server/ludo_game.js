// Stand-in server, Ludo game (NOT the real game server): the socket game of Ludo2.SocketController
// (port 3002; its tournaments on 3003, which Teen Patti's game shares: every handler below is a Ludo
// event name, and Teen Patti's clients send none of them), the resume check of CheckPreviousGameStatus,
// and the table list that PlayerSelectionScript and PlayWithFriendsModeManager read (getRoomDetails).
// The server keeps every table's token positions and computes each move by the rules the client
// plays: a token leaves the base only on a six (to position 1), needs the exact roll to reach home
// (57), is safe on positions 1, 9, 14, 22, 27, 35, 40, 48 and in its home lane (52-56); landing on a
// track cell held by one, three (the first is taken) or four opponent tokens captures, two make a
// block; a six, a capture or reaching home gives another roll; the turn passes seat n-1, ..., 1 of the
// table's list (the way the tokens go round); four tokens home win the match.
// Dice: the number the client sends with isTest "Yes", else one from the seeded generator.
// Settings (environment): LUDO_WAIT_SECONDS (matchmaking wait, default 10), LUDO_TURN_SECONDS (default 20).
'use strict';
const { app, game, state, seeded, reply } = require('./server');
const { field } = require('./lobby');
const { recordGame } = require('./lobby_services');

const WAIT_SECONDS = Number(process.env.LUDO_WAIT_SECONDS || 10);
const TURN_SECONDS = Number(process.env.LUDO_TURN_SECONDS || 20);
const LIFES = 3;
const END_POS = 57;
const SAFE = [1, 9, 14, 22, 27, 35, 40, 48];
const dice = seeded(3002);

// The tables PlayerSelectionScript lists: entry fee, commission (%), players; one private room (the
// one play-with-friends tables are made from); timer tables have a RoomTime in seconds.
const ROOMS = [
  { roomId: '1', roomTitle: 'Classic 10', entryFee: 10, commision: 10, players: 2, RoomType: 'Classic', RoomTime: '0', isPrivate: 'No' },
  { roomId: '2', roomTitle: 'Classic 50', entryFee: 50, commision: 10, players: 2, RoomType: 'Classic', RoomTime: '0', isPrivate: 'No' },
  { roomId: '3', roomTitle: 'Classic 4P 20', entryFee: 20, commision: 10, players: 4, RoomType: 'Classic', RoomTime: '0', isPrivate: 'No' },
  { roomId: '4', roomTitle: 'Timer 10', entryFee: 10, commision: 10, players: 2, RoomType: 'Timer', RoomTime: '300', isPrivate: 'No' },
  { roomId: '5', roomTitle: 'Friends', entryFee: 0, commision: 5, players: 2, RoomType: 'Classic', RoomTime: '0', isPrivate: 'Yes' },
];

app.post('/getRoomDetails', (req, res) => {
  const timer = String((req.body || {}).timer || '') === '1';
  const result = ROOMS.filter((r) => r.isPrivate === 'Yes' || (r.RoomTime !== '0') === timer).map((r) => ({
    ...r,
    playerCount: Object.values(tables).filter((t) => t.roomId === r.roomId).reduce((n, t) => n + t.players.length, 0),
  }));
  reply(res, { status: true, success: 1, message: 'Room list', result });
});

const tables = {};
let nextTableId = 5001;

// Where a seat's path starts on the shared 52-cell track, as the client lays the board out (each
// client puts itself at offset 0 and the others after it; the differences are the same on all).
function offset(t, k) {
  return t.size === 2 ? 26 * k : (52 - 13 * k) % 52;
}
function cell(t, k, pos) {
  if (pos < 1 || pos > 51) return -1;
  const c = pos + offset(t, k);
  return c > 52 ? c - 52 : c;
}
const quickPath = (t, p) => t.quick && !p.isOneKill;

function canMove(t, p, pos, steps) {
  if (steps === 6) return pos <= (quickPath(t, p) ? 52 : 51);
  return pos > 0 && pos + steps <= END_POS;
}
const movable = (t, p, steps) => p.tokens.some((pos) => canMove(t, p, pos, steps));

function playerObject(t) {
  return t.players.map((p, k) => ({
    tableId: t.tableId,
    userId: p.userId,
    userName: p.userName,
    image: p.image,
    Score: String(p.score),
    totalLifes: p.lifes,
    randomBooster: 0,
    choiseBooster: 0,
    isOneKill: p.isOneKill ? 1 : 0,
    status: p.status,
    isturn: t.started && !t.over && k === t.turn,
    isWin: p.isWin,
    isStart: t.started,
    fourToken: p.tokens.map((position, tokenIndex) => ({ tokenIndex, position })),
  }));
}
const send = (t, event, data) => t.io.to(t.room).emit(event, data);
const sendPlayers = (t) => send(t, 'playerObject', playerObject(t));
const active = (t) => t.players.filter((p) => p.status === 'Active');
const wallet = (userId) => state.wallets[userId] || { mainWallet: 0, winWallet: 0 };

function stopClocks(t) {
  clearInterval(t.waitClock);
  clearInterval(t.turnClock);
  clearInterval(t.matchClock);
}

function closeTable(t) {
  stopClocks(t);
  delete tables[t.tableId];
}

function finish(t, winner) {
  t.over = true;
  stopClocks(t);
  if (winner) {
    winner.isWin = true;
    const pot = t.entry * t.size;
    winner.prize = Math.round(pot * (1 - t.commission / 100) * 100) / 100;
    wallet(winner.userId).winWallet += winner.prize;
  }
  for (const p of t.players) recordGame(p.userId, 'Ludo', t.entry, p.prize || 0);
  sendPlayers(t);
  closeTable(t);
}

// The turn goes to the next active seat that has not won (list order downwards); with one left, it wins.
function nextTurn(t, again) {
  t.dice = null;
  const left = active(t);
  if (left.length <= 1) return finish(t, left[0]);
  if (!again || t.players[t.turn].status !== 'Active') {
    let k = t.turn;
    do { k = (k - 1 + t.players.length) % t.players.length; } while (t.players[k].status !== 'Active');
    t.turn = k;
  }
  startTurnClock(t);
  sendPlayers(t);
}

function startTurnClock(t) {
  clearInterval(t.turnClock);
  let remaining = TURN_SECONDS;
  send(t, 'rollDiceTimer', remaining);
  t.turnClock = setInterval(() => {
    remaining--;
    send(t, 'rollDiceTimer', Math.max(remaining, 0));
    if (remaining > 0) return;
    const p = t.players[t.turn];
    if (--p.lifes <= 0) p.status = 'Left';
    nextTurn(t, false);
  }, 1000);
}

function start(t) {
  clearInterval(t.waitClock);
  t.started = true;
  t.turn = 0;
  for (const p of t.players) {
    const w = wallet(p.userId);
    const fromMain = Math.min(w.mainWallet, t.entry);
    w.mainWallet -= fromMain;
    w.winWallet -= t.entry - fromMain;
  }
  if (t.roomTime > 0) {
    let remaining = t.roomTime;
    t.matchClock = setInterval(() => {
      remaining--;
      send(t, 'roomRoundWaiting', Math.max(remaining, 0));
      if (remaining > 0) return;
      finish(t, active(t).reduce((best, p) => (p.score > best.score ? p : best)));
    }, 1000);
  }
  startTurnClock(t);
  sendPlayers(t);
}

function newTable(io, b, isPrivate, tournament = '') {
  const tableId = nextTableId++;
  const room = ROOMS.find((r) => r.roomId === String(b.roomId)) || {};
  const t = {
    tableId, io, room: `ludo-${tableId}`, roomId: String(b.roomId || ''), isPrivate,
    size: Math.min(Math.max(parseInt(b.players, 10) || 2, 2), 4),
    entry: Number(b.value || b.betValue) || 0,
    commission: Number(room.commision || 0),
    quick: /quick/i.test(b.gameMode || ''),
    roomTime: parseInt(b.RoomTime, 10) || 0,
    tournament,
    players: [], started: false, over: false, turn: 0, dice: null,
  };
  tables[tableId] = t;
  return t;
}

function seat(t, socket, userId) {
  let p = t.players.find((x) => x.userId === userId);
  if (!p) {
    const u = state.users[userId] || {};
    p = { userId, userName: u.userName || `USER_${userId}`, image: u.userProfile || '', tokens: [0, 0, 0, 0],
      lifes: LIFES, score: 0, status: 'Active', isWin: false, isOneKill: false };
    t.players.push(p);
  }
  p.socketId = socket.id;
  socket.join(t.room);
  socket.data.tableId = t.tableId;
  return p;
}

function waitForOpponents(t) {
  let remaining = WAIT_SECONDS;
  t.waitClock = setInterval(() => {
    remaining--;
    send(t, 'startRoundWaiting', Math.max(remaining, 0));
    if (remaining <= 0) closeTable(t);
  }, 1000);
}

function move(t, k, tokenIndex) {
  const p = t.players[k];
  const steps = t.dice;
  const from = p.tokens[tokenIndex];
  let to = from === 0 ? 1 : from + steps;
  if (quickPath(t, p) && to > 52) to -= 52;
  p.tokens[tokenIndex] = to;
  p.score += to - from;
  let captured = false;
  const c = cell(t, k, to);
  if (c > 0 && !SAFE.includes(to)) {
    const there = [];
    t.players.forEach((o, j) => {
      if (j !== k && o.status === 'Active') o.tokens.forEach((pos, i) => { if (cell(t, j, pos) === c) there.push([o, i]); });
    });
    if (there.length > 0 && there.length !== 2) {
      for (const [o, i] of there.length === 3 ? there.slice(0, 1) : there) {
        o.score -= o.tokens[i];
        o.tokens[i] = 0;
      }
      captured = true;
      p.isOneKill = true;
    }
  }
  const home = to >= END_POS;
  if (p.tokens.every((pos) => pos >= END_POS)) p.isWin = true;
  send(t, 'moveTokenResult', { userId: p.userId, tokenIndex, diceNum: steps });
  if (p.isWin) return finish(t, p);
  nextTurn(t, steps === 6 || captured || home);
}

// The table and seat of the socket's user for a game message, when it is that user's turn.
function turnOf(socket, b) {
  const t = tables[b.tableId] || tables[socket.data.tableId];
  if (!t || !t.started || t.over) return null;
  const k = t.players.findIndex((p) => p.userId === String(b.userId || socket.data.userId));
  return k === t.turn ? { t, k } : null;
}

const tablesOf = (io) => Object.values(tables).filter((t) => t.io === io);

function ludo(io) {
  io.on('connection', (socket) => {
    socket.on('connnectsenduserid', (b) => { socket.data.userId = field(b, 'userId'); });

    socket.on('onlinePlayerCount', () => {
      const mine = tablesOf(io);
      socket.emit('onlinePlayerCount', {
        online: String(io.of('/').sockets.size),
        private: String(mine.filter((t) => t.isPrivate).reduce((n, t) => n + t.players.length, 0)),
      });
    });

    const join = (b, tournament) => {
      const userId = field(b, 'userId') || socket.data.userId;
      if (!userId) return;
      socket.data.userId = userId;
      const key = tournament ? `${b.tournamentId}/${b.currentRound}` : '';
      let t = Object.values(tables).find((x) => x.io === io && !x.isPrivate && !x.started && x.roomId === String(b.roomId || '')
        && x.size === (parseInt(b.players, 10) || 2) && x.quick === /quick/i.test(b.gameMode || '') && x.tournament === key);
      if (!t) {
        t = newTable(io, b, false, key);
        waitForOpponents(t);
      }
      seat(t, socket, userId);
      if (tournament) socket.emit('sessionMessage', 'Success');
      if (t.players.length >= t.size) start(t); else sendPlayers(t);
    };
    socket.on('joinRoom', (b) => join(b || {}, false));
    socket.on('joinTournament', (b) => join(b || {}, true));

    socket.on('createPrivateRoom', (b) => {
      b = b || {};
      const t = newTable(io, { ...b, value: b.betValue }, true);
      t.commission = Number((ROOMS.find((r) => r.isPrivate === 'Yes') || {}).commision || 0);
      t.creatorId = socket.data.userId;
      socket.emit('getPrivateRoomDetails', roomDetails(t));
    });
    const roomDetails = (t) => ({
      success: t ? 1 : 0, roomId: t ? t.roomId : '', betValue: t ? String(t.entry) : '0', players: t ? t.size : 0,
      gameMode: t && t.quick ? 'Quick' : 'Classic', tableId: t ? t.tableId : '',
    });
    socket.on('getPrivateRoomDetails', (b) => {
      const t = tables[field(b, 'tableId')];
      socket.emit('getPrivateRoomDetails', roomDetails(t && t.isPrivate && !t.started ? t : null));
    });
    socket.on('joinPrivateRoom', (b) => {
      const t = tables[field(b, 'tableId')];
      const userId = field(b, 'userId') || socket.data.userId;
      if (!t || !t.isPrivate || t.started || !userId) return socket.emit('getPrivateRoomDetails', roomDetails(null));
      socket.data.userId = userId;
      seat(t, socket, userId);
      if (t.players.length >= t.size) start(t); else sendPlayers(t);
    });

    socket.on('getPendingMatches', () => {
      const seated = (t) => t.players.map((p) => ({ userName: p.userName, image: p.image, userId: Number(p.userId), socketId: p.socketId }));
      socket.emit('getPendingMatches', tablesOf(io).filter((t) => t.isPrivate && !t.started && t.players.length > 0).map((t) => ({
        tableId: t.tableId, roomId: Number(t.roomId) || 0, matchPlayers: t.size, adminCommision: t.commission,
        matchValue: t.entry, players: seated(t), players1: seated(t),
      })));
    });
    // The join request's table id goes as text: the client reads it (as BestHTTP hands it, a double) into an int.
    socket.on('sendJoinRequest', (b) => {
      b = b || {};
      io.to(String(b.receiverSocketId)).emit('receiveJoinRequest', {
        senderUserName: b.senderUserName, tableIdTOJoin: String(b.tableIdTOJoin), senderSocketId: b.senderSocketId,
      });
    });
    socket.on('approveJoinRequest', (b) => {
      b = b || {};
      io.to(String(b.senderSocketId)).emit('approveJoinRequest', { tableId: String(b.tableIdTOJoin) });
    });

    socket.on('diceRoll', (b) => {
      b = b || {};
      const turn = turnOf(socket, b);
      if (!turn || turn.t.dice !== null) return;
      const { t, k } = turn;
      const given = parseInt(b.diceNumber, 10);
      t.dice = b.isTest === 'Yes' && given >= 1 && given <= 6 ? given : dice.int(1, 6);
      send(t, 'diceResult', { userId: t.players[k].userId, diceNumber: t.dice });
      if (!movable(t, t.players[k], t.dice)) nextTurn(t, false);
    });

    socket.on('moveToken', (b) => {
      b = b || {};
      const turn = turnOf(socket, b);
      const i = parseInt(b.tokenIndex, 10);
      if (!turn || turn.t.dice === null || !(i >= 0 && i < 4)) return;
      const { t, k } = turn;
      if (!canMove(t, t.players[k], t.players[k].tokens[i], t.dice)) return;
      move(t, k, i);
    });

    socket.on('sendMessage', (b) => {
      const t = tables[field(b, 'tableId')] || tables[socket.data.tableId];
      if (t) socket.to(t.room).emit('sendMessage', b);
    });

    socket.on('userReconnect', (b) => {
      const t = tables[field(b, 'tableId')];
      const userId = field(b, 'userId');
      const p = t && t.started && !t.over && t.players.find((x) => x.userId === userId && x.status === 'Active');
      if (!p) return socket.emit('userReconnectMsg', 'Previous match not found');
      socket.data.userId = userId;
      seat(t, socket, userId);
      socket.emit('userReconnectMsg', 'Reconnect Success');
      socket.emit('playerObject', playerObject(t));
    });

    // Leaving (or losing the connection while still waiting) frees the seat; in a match the player
    // has left, and the last one playing wins.
    socket.on('disconnect', () => {
      const t = tables[socket.data.tableId];
      if (t && !t.started) leave(socket);
    });
    socket.on('leftFromTable', () => leave(socket));
  });
}

function leave(socket) {
  const t = tables[socket.data.tableId];
  socket.data.tableId = undefined;
  if (!t) return;
  socket.leave(t.room);
  const k = t.players.findIndex((p) => p.userId === socket.data.userId);
  if (k < 0 || t.players[k].socketId !== socket.id) return;
  if (!t.started) {
    t.players.splice(k, 1);
    if (t.players.length === 0) closeTable(t); else sendPlayers(t);
    return;
  }
  t.players[k].status = 'Left';
  if (k === t.turn) nextTurn(t, false);
  else if (active(t).length <= 1) finish(t, active(t)[0]);
  else sendPlayers(t);
}

game(3002, ludo);
game(3003, ludo);

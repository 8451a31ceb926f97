// Stand-in server, bet games: one round core (betTable, exported for the other bet games to plug their
// result into) and the tables of Andar Bahar (port 3006), Dragon vs Tiger (3005) and 7 up down (3007).
// Not the real game server. Clients: Socket_Controller_andar_bahar, Dragon_socket_controller,
// socket_controller_7updown (shared/notes/betgames.md). Each handler of theirs reads args[0];
// userId, betAmt, type, winAmt and the countdown are whole numbers (Convert.ToInt32).
//
// In:  joinRoom {userId}, userReconnect {userId, tableId}: the user (a signed-up one) takes a seat and
//        gets playerObject [[{tableId, userId, userName, profilePic, mainWallet, winWallet, bonus2}...]]
//        (every seated player, wallets as the server holds them), resetData (joinRoom only: the table
//        is set for the running round), the game's history and what the running round has shown.
//      placingBet {tableId, betamt, bettype, userId} (strings): taken while betting is open, for a bet
//        type of the game, when the wallet covers it (the bonus pays up to a tenth, then mainWallet, then
//        winWallet); then currentBet {userId, betAmt, type, mainWallet, winWallet} to the table. Anything
//        else is dropped.
//      leftFromTable, disconnect: the seat is freed (leaveUser {userId}); bets placed stay in the round.
// Out, each round: resetData; the game's opening (rules.open); waitingCountdown N..1, one a second
//      (N = settings.roundSeconds, ROUND_SECONDS), then 0: betting closed; the game's result
//      (rules.result); updateWinning {userId, winAmt} for each winner, winAmt paid into winWallet; each
//      bettor's game recorded (lobby_services.js recordGame); the game's history events (with the seated
//      players' playerObject, the wallets after the payout); a pause for the result to show; the next round.
'use strict';
const { game, state, seeded, settings } = require('./server');
const { recordGame } = require('./lobby_services');

const sleep = (ms) => new Promise((resolve) => setTimeout(resolve, ms));
const log = (...args) => { if (settings.log) console.log(...args); };
// One beat of a round's result phase: a second at the default ROUND_SECONDS of 10, shorter with it.
const beat = () => settings.roundSeconds * 100;
const whole = (v) => { const n = Number(v); return Number.isInteger(n) ? n : NaN; };

// A shuffled deck of cardIndexNo 1..52 (13 to a suit); rank(i) is its cardNo 1..13.
const rank = (i) => ((i - 1) % 13) + 1;
function deck(rng) {
  const cards = Array.from({ length: 52 }, (_, i) => i + 1);
  for (let i = cards.length - 1; i > 0; i--) {
    const j = rng.int(0, i);
    [cards[i], cards[j]] = [cards[j], cards[i]];
  }
  return cards;
}

// rules: {
//   name            table id prefix
//   gameName        the game's name in the lobby's history lists (recordGame's gameType)
//   types           the bet types the game takes
//   typeKey         optional: the placingBet field that carries the bet type (default bettype)
//   odds            {type: multiplier}: a winning bet returns stake x multiplier (stake included)
//   open(table)     optional: at the round's start, before betting (may emit)
//   result(table)   async: draws and emits the result; returns the outcome ({win: type} for the default payout)
//   payout(bet, outcome)   optional: what a bet {userId, type, amount} returns; default by odds and win
//   record(outcome) the history entry of a round (newest first in table.history, 20 kept)
//   history(table)  [[event, payload], ...] sent to a joiner (but its playerObject) and to the table after each round
//   current(table)  optional: [[event, payload], ...] of the running round, for a joiner
//   connection(table, socket)  optional: more events of the game's own
// }
function betTable(port, rules) {
  const table = {
    id: `${rules.name}-${port}`, port, rules, io: null, rng: seeded(port),
    seats: new Map(), bets: [], open: false, round: 0, history: [],
  };
  table.emit = (event, ...args) => table.io.to(table.id).emit(event, ...args);
  game(port, (io) => {
    table.io = io;
    io.on('connection', (socket) => {
      socket.on('joinRoom', (d) => join(table, socket, d, true));
      socket.on('userReconnect', (d) => join(table, socket, d, false));
      socket.on('placingBet', (d) => placeBet(table, socket, d));
      socket.on('leftFromTable', () => leave(table, socket));
      socket.on('disconnect', () => leave(table, socket));
      if (rules.connection) rules.connection(table, socket);
    });
    rounds(table).catch((e) => console.error(`bet table ${table.id} stopped:`, e));
  });
  return table;
}

function playerEntry(table, userId) {
  const u = state.users[userId];
  const w = state.wallets[userId];
  return {
    tableId: table.id, userId: u.userId, userName: u.userName, profilePic: u.userProfile,
    mainWallet: w.mainWallet, winWallet: w.winWallet, bonus2: w.bonus,
  };
}

function join(table, socket, d, fresh) {
  const userId = whole(d && d.userId);
  if (!state.users[userId]) return log(`${table.id}: join refused, no user ${d && d.userId}`);
  table.seats.delete(userId); // a rejoin moves the seat to the end, on its new socket
  table.seats.set(userId, { userId, socketId: socket.id });
  socket.data.userId = userId;
  socket.join(table.id);
  socket.emit('playerObject', [...table.seats.keys()].map((id) => playerEntry(table, id)));
  if (fresh) socket.emit('resetData'); // a new player's table is set for the running round
  const r = table.rules;
  for (const [event, payload] of [...r.history(table), ...(r.current ? r.current(table) : [])]) if (event !== 'playerObject') socket.emit(event, payload);
}

// After a round, with its history: the seated players' wallets as they stand (playerObject).
const seated = (table) => (table.seats.size ? [['playerObject', [...table.seats.keys()].map((id) => playerEntry(table, id))]] : []);

function leave(table, socket) {
  const userId = socket.data.userId;
  const seat = table.seats.get(userId);
  if (!seat || seat.socketId !== socket.id) return;
  table.seats.delete(userId);
  socket.leave(table.id);
  table.emit('leaveUser', { userId });
}

// Takes a stake from a wallet: the bonus pays up to a tenth, then mainWallet, then winWallet. Returns
// what each paid (for a refund), or null when the wallets fall short.
function take(w, amount) {
  const bonus = Math.min(w.bonus, Math.floor(amount / 10));
  const rest = amount - bonus;
  if (w.mainWallet + w.winWallet < rest) return null;
  const main = Math.min(w.mainWallet, rest);
  w.bonus -= bonus;
  w.mainWallet -= main;
  w.winWallet -= rest - main;
  return { bonus, mainWallet: main, winWallet: rest - main };
}

// Gives a bet's stake back to the wallets that paid it.
function refund(bet) {
  const w = state.wallets[bet.userId];
  for (const k of ['bonus', 'mainWallet', 'winWallet']) w[k] += bet.paid[k];
}

function placeBet(table, socket, d) {
  const userId = whole(d && d.userId);
  const amount = whole(d && d.betamt);
  const key = table.rules.typeKey || 'bettype';
  const type = whole(d && d[key]);
  const w = state.wallets[userId];
  let paid = null;
  const refused = !table.open ? 'betting is closed' : !table.seats.has(userId) || socket.data.userId !== userId ? 'not seated'
    : !table.rules.types.includes(type) ? `no bet type ${d && d[key]}` : !(amount > 0) ? `no amount ${d && d.betamt}`
      : !(paid = take(w, amount)) ? 'insufficient balance' : '';
  if (refused) return log(`${table.id}: bet of ${userId} refused: ${refused}`);
  table.bets.push({ userId, type, amount, paid });
  table.emit('currentBet', { userId, betAmt: amount, type, mainWallet: w.mainWallet, winWallet: w.winWallet });
}

async function rounds(table) {
  const r = table.rules;
  for (;;) {
    table.round++;
    table.bets = [];
    table.emit('resetData');
    if (r.open) r.open(table);
    table.open = true;
    for (let n = settings.roundSeconds; n > 0; n--) {
      table.emit('waitingCountdown', n);
      await sleep(1000);
    }
    table.open = false;
    table.emit('waitingCountdown', 0);
    const outcome = await r.result(table);
    const won = new Map();
    const staked = new Map();
    for (const bet of table.bets) {
      const amount = r.payout ? r.payout(bet, outcome) : bet.type === outcome.win ? Math.floor(bet.amount * r.odds[bet.type] + 1e-9) : 0;
      staked.set(bet.userId, (staked.get(bet.userId) || 0) + bet.amount);
      if (amount > 0) won.set(bet.userId, (won.get(bet.userId) || 0) + amount);
    }
    for (const [userId, winAmt] of won) {
      state.wallets[userId].winWallet += winAmt;
      table.emit('updateWinning', { userId, winAmt });
    }
    for (const [userId, stake] of staked) recordGame(userId, r.gameName, stake, won.get(userId) || 0);
    table.history.unshift(r.record(outcome));
    table.history.length = Math.min(table.history.length, 20);
    for (const [event, payload] of r.history(table)) table.emit(event, payload);
    await sleep(8 * beat());
  }
}

// Andar Bahar: a trump card opens the round; after betting, cards go to andar and bahar in turn, each
// side's dealt list sent whole, until one matches the trump's rank: that side wins.
betTable(3006, {
  name: 'andarbahar',
  gameName: 'ANDARBAHAR',
  types: [1, 2],
  odds: { 1: 1.9, 2: 2 },
  open(table) {
    table.deck = deck(table.rng);
    const i = table.deck.pop();
    table.trump = { cardIndexNo: i, cardNo: rank(i) };
    table.emit('TrumpCard', table.trump);
  },
  current: (table) => (table.open ? [['TrumpCard', table.trump]] : []),
  async result(table) {
    const sides = { 1: [], 2: [] };
    for (let side = 1; ; side = 3 - side) {
      await sleep(beat() / 2);
      const i = table.deck.pop();
      sides[side].push({ cardIndexNo: i, cardNo: rank(i) });
      table.emit(side === 1 ? 'andarCard' : 'baharCard', sides[side]);
      if (rank(i) === table.trump.cardNo) return { win: side, trump: table.trump };
    }
  },
  record: (o) => ({ isAndar: o.win === 1 ? '1' : '0', lastTrump: o.trump }),
  history: (table) => [
    ['lastWinnings', table.history.map((h) => ({ isAndar: h.isAndar }))],
    ['lastTrumpCards', table.history.slice(0, 10).map((h) => ({ lastTrump: h.lastTrump }))],
    ...seated(table),
  ],
});

// Dragon vs Tiger: one card each (cardNo 1..52 in winCardNo); the higher rank wins, equal ranks tie.
// lastCards carries the two ranks of each round.
betTable(3005, {
  name: 'dragontiger',
  gameName: 'DVST',
  types: [1, 2, 3],
  odds: { 1: 2, 2: 9, 3: 2 },
  async result(table) {
    const [d, t] = deck(table.rng);
    table.emit('winCardNo', [d, t]);
    return { win: rank(d) > rank(t) ? 1 : rank(d) < rank(t) ? 3 : 2, cardNo: [rank(d), rank(t)] };
  },
  record: (o) => ({ cardNo: o.cardNo }),
  history: (table) => [['lastCards', table.history], ...seated(table)],
});

// 7 up down: two dice; a sum below 7 wins type 1, exactly 7 type 2, above 7 type 3.
betTable(3007, {
  name: 'sevenupdown',
  gameName: '7UPDOWN',
  types: [1, 2, 3],
  odds: { 1: 2, 2: 5, 3: 2 },
  async result(table) {
    const dice = [table.rng.int(1, 6), table.rng.int(1, 6)];
    table.emit('winDiceNo', dice);
    const sum = dice[0] + dice[1];
    return { win: sum < 7 ? 1 : sum === 7 ? 2 : 3 };
  },
  record: (o) => ({ isAndar: String(o.win) }),
  history: (table) => [['lastWinnings', table.history], ...seated(table)],
});

module.exports = { betTable, playerEntry, seated, refund, deck, rank, sleep, beat, log, whole };

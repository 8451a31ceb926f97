// Stand-in server, bet games on the round core of betgames.js: Aviator (port 3009), car roulette (3010),
// spin to win (3011) and dream catcher (3008). Not the real game server. Clients: aviator_SocketController,
// carroulette_Socket_Controller, Spin_SocketController, Dreamcatcher_SocketController
// (shared/notes/betgames.md). Seats, bets (placingBet -> currentBet), the countdown, updateWinning and
// resetData are the core's; each table adds its result, its history and the events below.
//
// Aviator (3009), one bet type (bettype null), bets in either of the client's two slots:
//   result: winningResult R (the crash point, 1.00 to 10.00), then winningCountdown {winningScreenTime T,
//     result R} with T from 80 + 100 x (R - 1) down to 80, one a fortieth of a beat: the multiplier is
//     R - (T - 80) / 100, the client's count; at 80 the plane flies away.
//   cashOut {userId, betamt, xValue}: during the flight, for a bet of the user of that amount not yet
//     cashed out, at most the multiplier reached: cashout_history {userId, multi, cashout, betAmt} to
//     the table; the bet returns stake x multiplier (whole, rounded down) at the round's end.
//   cancel_bet {userId, betamt}: while betting is open, the user's last bet of that amount is refunded.
//   useramount {userId}: useramount, the user's mainWallet + winWallet.
//   lastWinnings [{winNo: "2.35"}...], oldest first (the client shows it newest first).
// Car roulette (3010), bet types 1-8 (the brands): winType n, drawn with a chance of 1/odds each
//   (odds 1: 20, 2: 40, 3: 30, 4: 10, others 5, stake included); lastWinnings ["3", "5"...] oldest first.
// Car roulette, spin and dream catcher send with their history the seated players' playerObject (the
// wallets after the payout; the clients show them once the wheel stops).
// Spin to win (3011, shared with the fruit game, whose events it leaves alone): placingBet carries the
//   number 0-9 in pos; winNo n pays stake x 9; removeLastBet / clearBet {userId}: while betting is open,
//   the user's last / every bet is refunded and currentBet {userId, betAmt: -stake, type, mainWallet,
//   winWallet} tells that socket; lastWinnings [{winNo}...] newest first, ten kept from the start.
// Dream catcher (3008), bet types 1-6, the segments 1, 2, 5, 10, 20, 40 (23, 15, 7, 4, 2 and 1 of 52
//   on the wheel): winNo 1-6 pays stake x (segment + 1); removeLastBet / clearBet as in spin, told to
//   nobody; lastWinnings [{winNo: 0-5}...] newest first.
'use strict';
const { state } = require('./server');
const { betTable, seated, refund, sleep, beat, log, whole } = require('./betgames');

// Takes back bets of a seated user while betting is open, each refunded to the wallets that paid it:
// which(the user's bets, oldest first) picks them. Returns them.
function withdraw(table, socket, d, which) {
  const userId = whole(d && d.userId);
  if (!table.open || socket.data.userId !== userId) return [];
  const gone = which(table.bets.filter((b) => b.userId === userId));
  table.bets = table.bets.filter((b) => !gone.includes(b));
  gone.forEach(refund);
  return gone;
}

// removeLastBet and clearBet; tell(bet) for each bet taken back.
function undoAndClear(socket, table, tell) {
  socket.on('removeLastBet', (d) => withdraw(table, socket, d, (mine) => mine.slice(-1)).forEach(tell));
  socket.on('clearBet', (d) => withdraw(table, socket, d, (mine) => mine).forEach(tell));
}

// A pick by weight: the index of weights.
function weighted(rng, weights) {
  let r = rng() * weights.reduce((a, b) => a + b, 0);
  return weights.findIndex((w) => (r -= w) < 0);
}

betTable(3009, {
  name: 'aviator',
  gameName: 'Aviator',
  types: [0],
  payout: (bet) => (bet.cashout ? Math.floor(bet.amount * bet.cashout + 1e-9) : 0),
  async result(table) {
    const cents = Math.max(100, Math.min(1000, Math.floor(99 / (1 - table.rng()))));
    const R = cents / 100;
    table.flight = { R, multiplier: 1 };
    table.emit('winningResult', R);
    for (let T = cents - 20; T >= 80; T--) {
      table.flight.multiplier = (cents - (T - 80)) / 100;
      table.emit('winningCountdown', { winningScreenTime: T, result: R });
      await sleep(beat() / 40);
    }
    table.flight = null;
    return { crash: R };
  },
  current: (table) => (table.flight ? [['winningResult', table.flight.R]] : []),
  record: (o) => ({ winNo: o.crash.toFixed(2) }),
  history: (table) => [['lastWinnings', table.history.slice().reverse()]],
  connection(table, socket) {
    socket.on('useramount', (d) => {
      const w = state.wallets[whole(d && d.userId)];
      if (w) socket.emit('useramount', w.mainWallet + w.winWallet);
    });
    socket.on('cashOut', (d) => {
      const userId = whole(d && d.userId);
      const amount = whole(d && d.betamt);
      const multi = Math.round(Number(d && d.xValue) * 100) / 100;
      const bet = table.flight && table.bets.find((b) => b.userId === userId && b.amount === amount && !b.cashout);
      if (!bet || socket.data.userId !== userId || !(multi >= 1 && multi <= table.flight.multiplier)) {
        return log(`${table.id}: cash-out of ${userId} refused`);
      }
      bet.cashout = multi;
      table.emit('cashout_history', { userId, multi, cashout: Math.floor(amount * multi + 1e-9), betAmt: amount });
    });
    socket.on('cancel_bet', (d) => withdraw(table, socket, d, (mine) => mine.filter((b) => b.amount === whole(d.betamt)).slice(-1)));
  },
});

const carOdds = { 1: 20, 2: 40, 3: 30, 4: 10, 5: 5, 6: 5, 7: 5, 8: 5 };
betTable(3010, {
  name: 'carroulette',
  gameName: 'carroulette',
  types: [1, 2, 3, 4, 5, 6, 7, 8],
  odds: carOdds,
  async result(table) {
    const win = 1 + weighted(table.rng, Object.values(carOdds).map((o) => 1 / o));
    table.emit('winType', win);
    return { win };
  },
  record: (o) => String(o.win),
  history: (table) => [['lastWinnings', table.history.slice().reverse()], ...seated(table)],
});

const spin = betTable(3011, {
  name: 'spin',
  gameName: 'SPIN2WIN',
  types: [0, 1, 2, 3, 4, 5, 6, 7, 8, 9],
  typeKey: 'pos',
  odds: Object.fromEntries([0, 1, 2, 3, 4, 5, 6, 7, 8, 9].map((n) => [n, 9])),
  async result(table) {
    const win = table.rng.int(0, 9);
    table.emit('winNo', win);
    return { win };
  },
  record: (o) => ({ winNo: o.win }),
  history: (table) => [['lastWinnings', table.history.slice(0, 10)], ...seated(table)],
  connection(table, socket) {
    undoAndClear(socket, table, (b) => {
      const w = state.wallets[b.userId];
      socket.emit('currentBet', { userId: b.userId, betAmt: -b.amount, type: b.type, mainWallet: w.mainWallet, winWallet: w.winWallet });
    });
  },
});
for (let i = 0; i < 10; i++) spin.history.push({ winNo: spin.rng.int(0, 9) });

const dreamWeights = [23, 15, 7, 4, 2, 1];
betTable(3008, {
  name: 'dreamcatcher',
  gameName: 'DreamCatcher',
  types: [1, 2, 3, 4, 5, 6],
  odds: { 1: 2, 2: 3, 3: 6, 4: 11, 5: 21, 6: 41 },
  async result(table) {
    const win = 1 + weighted(table.rng, dreamWeights);
    table.emit('winNo', win);
    return { win };
  },
  record: (o) => ({ winNo: o.win - 1 }),
  history: (table) => [['lastWinnings', table.history], ...seated(table)],
  connection: (table, socket) => undoAndClear(socket, table, () => {}),
});

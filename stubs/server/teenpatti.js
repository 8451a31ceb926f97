// Stand-in server, Teen Patti (tp namespace): NOT the real game server, a plain stand-in that lets the
// tp scripts play a table. REST on every port: POST getBoots (TestSocketIO.getbootslist), GET api/auth/me
// (DataManager.GetUserData). Socket on 3003 (GameConstants.teenpatti_socket_url), shared with Ludo's
// tournament socket: only the events below are taken, and only from sockets that joined a Teen Patti
// table (the first one, join, must carry userId and betIndex); Ludo's events are left alone.
// Every answer goes out as "res" [{en, data}] with data a JSON string (TestSocketIO.GetData).
// Client events (plain names for game_mode 1/4; ending in 2cards / 2patti for the two-card mode 3,
// in Variation otherwise):
//   join {userId, betIndex}            seat at a table of that boot tier -> join {users} to the table
//   move {userId, isPack, isShow, seen, chalAmount}   pack, chaal (blind S..2S, seen 2S..4S, up to the
//                                      chaal limit) or show (two left) -> move, turn / potLimitOver
//   seen {userId}                      -> seen (the user id)
//   sideShow {userId, chalAmount}      a chaal asking the previous seen player -> forSideShow (all),
//                                      sideShow (that player); acceptSideShow / declineSideShow answer
//   roomchat {userId, Message}, tip {userId, amount}, ladies {userId, amount}, leaveRoom, backOnline
//   selectVariation {variationtype}    a variation table's dealer picks the round's variation, which
//                                      startGame names (the hands are still ranked as regular ones)
// Settings: TP_START_SECONDS (wait before a deal, default 0.3), TP_NEXT_SECONDS (after a result, default 6).
'use strict';
const { app, game, state, seeded, reply } = require('./server');
const { recordGame } = require('./lobby_services');

const START = Number(process.env.TP_START_SECONDS || 0.3) * 1000;
const NEXT = Number(process.env.TP_NEXT_SECONDS || 6) * 1000;
const PICK = 11000;
// The boot tiers, as the client's fixed tables index them (UpdatePlayerTimer.bet; chaal limit 128 x boot).
const BOOTS = [0.1, 0.5, 1, 2, 5, 10, 15, 20, 50, 80, 100, 150, 200, 250, 300, 350, 400, 450, 500];
const boots = BOOTS.map((b) => ({ bm_amount: b, bm_startbuyin: b * 100, bm_maxpot: b * 1024 }));
const round2 = (n) => Math.round(n * 100) / 100;

app.post('/getBoots', (req, res) => reply(res, { status: true, message: 'Boot list', result: boots }));

app.get('/api/auth/me', (req, res) => {
  const id = String(req.get('Authorization') || '').replace(/^Bearer\s+/i, '').trim();
  const u = state.users[id];
  if (!u) return reply(res, { success: false, token: '', error: 'User not found', paymentLink: '', data: null });
  const w = state.wallets[u.userId];
  reply(res, {
    success: true, token: String(u.userId), error: '', paymentLink: '',
    data: {
      _id: String(u.userId), name: u.userName, avtarId: 1, totalGamesPlayed: u.tpPlayed || 0, won: u.tpWon || 0,
      loss: u.tpLost || 0, music: 1, sound: 1, vibration: 1, amount: round2(w.mainWallet + w.winWallet), isLogin: 1,
      email: u.email, mobile: u.mobile, password: '', deviceId: u.deviceId, paymentpaymentLink: '',
    },
  });
});

// Card n (1..52): suit (n-1)/13, rank (n-1)%13 with 0 the ace; values 2..14.
const value = (n) => ((n - 1) % 13 === 0 ? 14 : (n - 1) % 13 + 1);
const suit = (n) => Math.floor((n - 1) / 13);

// A hand's strength as a list compared in order: category (6 trail, 5 pure sequence, 4 sequence,
// 3 colour, 2 pair, 1 high card), then the ranks that break ties. A-K-Q is the top sequence, A-2-3 next.
function handRank(cards) {
  const v = cards.map(value).sort((a, b) => b - a);
  const flush = cards.every((c) => suit(c) === suit(cards[0]));
  const distinct = new Set(v).size === v.length;
  let seq = distinct && v[0] - v[v.length - 1] === v.length - 1 ? v[0] : 0;
  if (distinct && v[0] === 14 && v[1] === v.length && v[v.length - 1] === 2) seq = 13.5;
  if (v.length === 3 && v[0] === v[2]) return [6, v[0]];
  if (seq) return [flush ? 5 : 4, seq];
  if (flush) return [3, ...v];
  const pair = v.find((x, i) => v.indexOf(x) !== i);
  if (pair) return [2, pair, ...v.filter((x) => x !== pair)];
  return [1, ...v];
}
function compare(a, b) {
  const ra = handRank(a), rb = handRank(b);
  for (let i = 0; i < Math.max(ra.length, rb.length); i++) if ((ra[i] || 0) !== (rb[i] || 0)) return (ra[i] || 0) - (rb[i] || 0);
  return 0;
}

const EVENTS = ['join', 'move', 'seen', 'sideShow', 'acceptSideShow', 'declineSideShow', 'roomchat', 'tip', 'ladies',
  'leaveRoom', 'isPaused', 'backOnline', 'selectVariation'];
// Mode from the event name's ending: '' regular, '2cards' two-card (also written 2patti), 'Variation'.
function split(name) {
  if (EVENTS.includes(name)) return { base: name, mode: '' };
  const m = /^(.*?)(2cards|2patti|Variation)?$/.exec(name);
  return { base: m[1], mode: m[2] === '2patti' ? '2cards' : m[2] || '' };
}

function wallet(userId) { return state.wallets[userId] || { mainWallet: 0, winWallet: 0 }; }
const balance = (userId) => wallet(userId).mainWallet + wallet(userId).winWallet;
function debit(userId, amount) {
  const w = wallet(userId);
  const fromMain = Math.min(w.mainWallet, amount);
  w.mainWallet = round2(w.mainWallet - fromMain);
  w.winWallet = round2(w.winWallet - (amount - fromMain));
}

const tables = {};
let nextRoom = 1;
let deals = 0;

game(3003, (io) => {
  const send = (to, en, data) => to.emit('res', { en, data: typeof data === 'string' ? data : JSON.stringify(data) });
  const toTable = (t, en, data) => Object.values(t.players).forEach((p) => p.socket && send(p.socket, en, data));
  const suffix = (t, base) => base + (t.mode === '2cards' ? (base === 'leaveRoom' ? '2patti' : '2cards') : t.mode);
  const seated = (t) => Object.values(t.players).sort((a, b) => a.seatNo - b.seatNo);
  const live = (t) => seated(t).filter((p) => p.inRound && !p.packed);

  function sendJoin(t) {
    const users = {};
    for (const p of seated(t)) {
      users[p.userId] = { name: p.name, avtarId: p.avatar, roomId: t.roomId, seatNo: p.seatNo };
      if (p.inRound) users[p.userId].cards = p.cards;
    }
    toTable(t, 'join', { users });
  }

  function schedule(t, ms) {
    clearTimeout(t.timer);
    t.timer = setTimeout(() => deal(t), ms);
  }

  function deal(t) {
    const ready = seated(t).filter((p) => p.socket && balance(p.userId) >= t.boot);
    if (t.active || ready.length < 2) return;
    // A variation table first asks the round's dealer to pick the variation (SecondManage's 10 s).
    if (t.mode === 'Variation' && t.pick !== 'done') {
      if (t.pick !== 'asked') {
        t.pick = 'asked';
        const dealer = (t.dealer + 1) % ready.length;
        toTable(t, 'selectVariation', { turn: ready[(dealer + 1) % ready.length].seatNo });
        t.timer = setTimeout(() => { t.pick = 'done'; deal(t); }, PICK);
      }
      return;
    }
    t.pick = null;
    const rng = seeded(1000 + deals++);
    const deck = Array.from({ length: 52 }, (_, i) => i + 1);
    for (let i = deck.length - 1; i > 0; i--) { const j = Math.floor(rng() * (i + 1)); [deck[i], deck[j]] = [deck[j], deck[i]]; }
    const size = t.mode === '2cards' ? 2 : 3;
    for (const p of seated(t)) Object.assign(p, { inRound: false, packed: false, seen: false, cards: [] });
    // The two-card mode shows a third card on seeing (newCards); hands are ranked on newCards.
    for (const p of ready) {
      p.inRound = true;
      p.cards = deck.splice(0, size);
      p.newCards = size === 2 ? p.cards.concat(deck.splice(0, 1)) : p.cards;
      debit(p.userId, t.boot);
      p.staked = t.boot;
    }
    t.pot = round2(t.boot * ready.length);
    t.stake = t.boot;
    t.active = true;
    t.dealer = (t.dealer + 1) % ready.length;
    t.turn = ready[(t.dealer + 1) % ready.length].seatNo;
    t.turnAt = Date.now();
    const users = {};
    for (const p of ready) users[p.userId] = { seatNo: p.seatNo, pack: false, cards: p.cards, newCards: p.newCards };
    toTable(t, 'startGame', { turn: t.turn, tableAmount: t.pot, chalAmount: t.boot, users, joker: '', variationType: t.mode === 'Variation' ? t.variation : '' });
  }

  // The next unpacked player after the given seat; the amount is the stake for blind, twice it for seen.
  function nextTurn(t, fromSeat) {
    const players = live(t);
    const next = players.find((p) => p.seatNo > fromSeat) || players[0];
    t.turn = next.seatNo;
    t.turnAt = Date.now();
    toTable(t, 'turn', { nextNo: next.seatNo, nextChalAmount: next.seen ? t.stake * 2 : t.stake });
  }

  // Pays the pot to the best hands among the given players (split on a tie) and plans the next deal.
  function finish(t, players, winners) {
    if (!winners) {
      const best = players.reduce((a, p) => (compare(p.newCards, a.newCards) > 0 ? p : a));
      winners = players.filter((p) => compare(p.newCards, best.newCards) === 0);
    }
    const share = round2(t.pot / winners.length);
    for (const w of winners) wallet(w.userId).winWallet = round2(wallet(w.userId).winWallet + share);
    for (const p of seated(t).filter((x) => x.inRound)) recordGame(p.userId, 'TEENPATTI', p.staked, winners.includes(p) ? share : 0);
    for (const p of seated(t).filter((x) => x.inRound)) {
      const u = state.users[p.userId];
      if (u) { u.tpPlayed = (u.tpPlayed || 0) + 1; if (winners.includes(p)) u.tpWon = (u.tpWon || 0) + 1; else u.tpLost = (u.tpLost || 0) + 1; }
    }
    t.active = false;
    t.sideShow = null;
    toTable(t, 'potLimitOver', { users: winners.map((w) => String(w.userId)), winningAmount: share });
    schedule(t, NEXT);
  }

  // A chaal of this amount by p, checked against the stake, the chaal limit and p's balance.
  function chaal(t, p, amount) {
    const low = p.seen ? t.stake * 2 : t.stake;
    const cap = (p.seen ? 128 : 64) * t.boot;
    if (!(amount >= low - 1e-9 && amount <= low * 2 + 1e-9 && amount <= cap + 1e-9 && balance(p.userId) >= amount)) return false;
    debit(p.userId, amount);
    p.staked = round2(p.staked + amount);
    t.pot = round2(t.pot + amount);
    t.stake = p.seen ? amount / 2 : amount;
    toTable(t, 'move', { userId: String(p.userId), chalAmount: amount, isPack: false, tableAmount: t.pot, currentSeatNo: p.seatNo });
    return true;
  }

  function pack(t, p) {
    p.packed = true;
    toTable(t, 'move', { userId: String(p.userId), chalAmount: 0, isPack: true, tableAmount: t.pot, currentSeatNo: p.seatNo });
    const left = live(t);
    if (left.length === 1) finish(t, left, left);
    else if (t.turn === p.seatNo) nextTurn(t, p.seatNo);
  }

  function leave(t, p) {
    if (t.active && p.inRound && !p.packed) pack(t, p);
    delete t.players[p.userId];
    toTable(t, 'disconnect', String(p.userId));
    if (!Object.keys(t.players).length) { clearTimeout(t.timer); delete tables[t.roomId]; }
  }

  const handlers = {
    join(socket, b, mode) {
      const user = state.users[b.userId];
      const tier = Number(b.betIndex);
      if (!user || !(tier >= 0 && tier < BOOTS.length) || socket.tp) return;
      let t = Object.values(tables).find((x) => x.mode === mode && x.tier === tier && Object.keys(x.players).length < 5);
      if (!t) {
        t = { roomId: `TP${nextRoom++}`, mode, tier, boot: BOOTS[tier], players: {}, dealer: -1, active: false, variation: '4xboot' };
        tables[t.roomId] = t;
      }
      const taken = Object.values(t.players).map((p) => p.seatNo);
      const seatNo = [0, 1, 2, 3, 4].find((s) => !taken.includes(s));
      t.players[user.userId] = { userId: user.userId, name: user.userName, avatar: user.userProfile || `http://games.example:3003/avatar/${user.userId}.png`, seatNo, socket, inRound: false, cards: [] };
      socket.tp = { roomId: t.roomId, userId: user.userId };
      sendJoin(t);
      if (!t.active) schedule(t, START);
    },
    move(socket, b, mode, t) {
      const p = t.players[b.userId];
      if (!t.active || !p || !p.inRound || p.packed || t.turn !== p.seatNo || t.sideShow) return;
      if (b.isPack === true || b.isPack === 'true') return pack(t, p);
      const show = b.isShow === true || b.isShow === 'true';
      if (show && live(t).length !== 2) return;
      if (!chaal(t, p, Number(b.chalAmount))) return;
      if (show) {
        const other = live(t).find((x) => x !== p);
        return finish(t, [p, other], [compare(p.newCards, other.newCards) > 0 ? p : other]);
      }
      if (t.pot >= t.boot * 1024) return finish(t, live(t));
      nextTurn(t, p.seatNo);
    },
    seen(socket, b, mode, t) {
      const p = t.players[b.userId];
      if (!t.active || !p || !p.inRound || p.seen) return;
      p.seen = true;
      toTable(t, 'seen', String(p.userId));
    },
    sideShow(socket, b, mode, t) {
      const p = t.players[b.userId];
      const players = live(t);
      if (!t.active || !p || !p.seen || t.turn !== p.seatNo || t.sideShow || players.length < 3) return;
      const i = players.indexOf(p);
      const prev = players[(i + players.length - 1) % players.length];
      if (!prev.seen || !chaal(t, p, Number(b.chalAmount))) return;
      t.sideShow = { from: p.userId, to: prev.userId };
      const ids = { userId: String(p.userId), userId1: String(prev.userId) };
      toTable(t, 'forSideShow', ids);
      if (prev.socket) send(prev.socket, 'sideShow', { ...ids, chalAmount: Number(b.chalAmount) });
    },
    acceptSideShow(socket, b, mode, t) {
      const s = t.sideShow;
      if (!s || String(s.to) !== String(b.userId1) || String(s.from) !== String(b.userId)) return;
      const from = t.players[s.from], to = t.players[s.to];
      t.sideShow = null;
      const winner = compare(from.newCards, to.newCards) > 0 ? from : to;
      const loser = winner === from ? to : from;
      toTable(t, 'acceptSideShow', { winnerId: String(winner.userId), userId: String(from.userId), userId1: String(to.userId) });
      loser.packed = true;
      toTable(t, 'loser', { userId: String(loser.userId) });
      nextTurn(t, from.seatNo);
    },
    declineSideShow(socket, b, mode, t) {
      const s = t.sideShow;
      if (!s || String(s.to) !== String(b.userId1) || String(s.from) !== String(b.userId)) return;
      t.sideShow = null;
      toTable(t, 'declineSideShow', { userId: String(s.from), userId1: String(s.to) });
      nextTurn(t, t.players[s.from].seatNo);
    },
    roomchat(socket, b, mode, t) {
      toTable(t, 'roomchat', { userId: Number(socket.tp.userId), Message: String(b.Message || '') });
    },
    tip(socket, b, mode, t) {
      const amount = Number(b.amount);
      if (!(amount > 0) || balance(socket.tp.userId) < amount) return;
      debit(socket.tp.userId, amount);
      toTable(t, 'tip', { userId: String(socket.tp.userId), amount, tableChange: '0' });
    },
    ladies(socket, b) {
      const amount = Number(b.amount);
      if (amount > 0 && balance(socket.tp.userId) >= amount) debit(socket.tp.userId, amount);
    },
    leaveRoom(socket, b, mode, t) {
      const p = t.players[socket.tp.userId];
      socket.tp = null;
      if (p) leave(t, p);
    },
    isPaused() {},
    backOnline(socket, b, mode, t) {
      send(socket, 'checkUser', { lastChalTime: t.active ? Math.round((Date.now() - t.turnAt) / 1000) : 0 });
    },
    selectVariation(socket, b, mode, t) {
      if (t.pick !== 'asked' || typeof b.variationtype !== 'string' || !b.variationtype) return;
      t.variation = b.variationtype;
      clearTimeout(t.timer);
      t.pick = 'done';
      deal(t);
    },
  };

  io.on('connection', (socket) => {
    socket.onAny((name, body) => {
      const { base, mode } = split(name);
      if (!EVENTS.includes(base) || !body || typeof body !== 'object') return;
      if (base === 'join') return handlers.join(socket, body, mode);
      const t = socket.tp && tables[socket.tp.roomId];
      if (t) handlers[base](socket, body, mode, t);
    });
    socket.on('disconnect', () => {
      const t = socket.tp && tables[socket.tp.roomId];
      const p = t && t.players[socket.tp.userId];
      if (p && p.socket === socket) leave(t, p);
    });
  });
});

module.exports = { handRank, compare, BOOTS };

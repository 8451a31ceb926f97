// Stand-in server, rummy: the room list (REST, every port) and the rummy table game on port 3004. Not
// the real game server. Clients: MainMenuRoomHandller / PlayWithFriendsModeManager (getrummyrooms) and
// the root SocketController (shared/notes/rummy-and-root-roulette.md), which reads each event's first
// argument. A card is {cardId, cardIndex, cardTitle ("A", "2".."10", "J", "Q", "K", "Joker"), cardType
// (SPADE, HEART, DIAMOND, CLUB, JOKER), cardValue (its points)}.
//
// In:  joinRoom {userId, userName, roomId, players, value}: a seat at a waiting public table of that room,
//        players and value; waitingCountdown N..0 a second (RUMMY_WAIT_SECONDS, default 2), then the
//        empty seats get stand-in players and the round starts.
//      createPrivateRoom (same data): a private table whose code is its tableId; getPrivateRoomDetails
//        {success, message, data: [{tableId}], value, players, Id (roomId)} answers it, and answers
//        getPrivateRoomDetails {tableId} (success 0 when no such table). joinPrivateRoom {tableId, userId,
//        privateName, privateAvatarIndex}: a seat; the round starts when every seat is taken.
//      getCard {userId, tableId, cardThrow "nextcard"|"openCard"}: the player whose turn it is draws.
//      dropCard {userId, tableId, card, cardPoint}: discards; cardPoint is what the hand counts now.
//      sendShowCards {userId, tableId, cards, cardGroup: {groups}}: a finish; right when the 13 cards are
//        the hand's and every group is a meld with a pure sequence and a second sequence, else a wrong
//        show (80 points, out). dropRound {userId, tableId, point}: out with those points.
//      getDiscardDetails {userId, tableId}, oldMatchResult, leftFromTable (out with the middle drop
//        points while playing), userReconnect.
// Out: playerObject [{tableId, userId, userName, privateAvatarIndex, isDealer, cards}] (cards only in the
//      receiver's entry), jocker card, remainingCardsAndTurn {userId, openCard}, cardDropTimeCount
//      {userId, time} a second (RUMMY_TURN_SECONDS, default 30; at 0 a drawn card goes back), getCard
//      {userId, cardThrow, getcard}, dropCard {userId, card}, tableResults [{userId, points, isWinner}]
//      when one player is left, a right show is made or no real player is left, getDiscardDetails
//      [{userId, disCards}], userReconnectMsg. A stand-in player draws from the stack and throws its
//      highest card; it never declares, and counts every card it holds.
'use strict';
const { app, game, seeded, reply } = require('./server');

const WAIT_SECONDS = Number(process.env.RUMMY_WAIT_SECONDS || 2);
const TURN_SECONDS = Number(process.env.RUMMY_TURN_SECONDS || 30);
const MAX_POINTS = 80;
const SUITS = ['SPADE', 'HEART', 'DIAMOND', 'CLUB'];
const TITLES = ['A', '2', '3', '4', '5', '6', '7', '8', '9', '10', 'J', 'Q', 'K'];

const ROOMS = [
  { id: '1', type: 'Point', code: '1', sub: 0, title: 'POINTS', values: ['1', '5'], players: ['2', '6'], drop: true, first: 20, middle: 40, entry: '80' },
  { id: '2', type: 'Pool', code: '2', sub: 101, title: '101', values: ['10', '50'], players: ['2', '6'], drop: true, first: 20, middle: 40, entry: '10' },
  { id: '3', type: 'Bestof', code: '3', sub: 2, title: 'Bo2', values: ['20'], players: ['2'], drop: false, first: 0, middle: 0, entry: '20' },
];

// GetRoomDetails: the lobby's room list reads userObject, the private table's details read result.
app.post('/getrummyrooms', (req, res) => reply(res, {
  success: 1, status: true, message: 'Rooms found',
  userObject: ROOMS.map((r) => ({
    roomId: r.id, adminCommission: '10', valueType: 'Points', roomTitle: r.title, roomSubTitle: r.type,
    isDropPoint: r.drop ? 'Yes' : 'No', maxPointLimit: String(MAX_POINTS), gameOrpoint: r.sub,
    firstDropPoint: String(r.first), middleDropPoint: String(r.middle), gameType: r.type, players: r.players, values: r.values,
  })),
  result: ROOMS.map((r) => ({
    RUMMYROOM_ID: r.id, RUMMYROOM_ADMINCOMM: '10', RUMMYROOM_POINTVALUE: r.values[0], RUMMYROOM_TITLE: r.title,
    RUMMYROOM_CANDROP: r.drop ? '1' : '0', RUMMYROOM_SUBTYPE: String(r.sub), RUMMYROOM_FIRSTDROPPOINT: String(r.first),
    RUMMYROOM_MIDDLEDROPPOINT: String(r.middle), RUMMYROOM_TYPE: r.code, RUMMYROOM_ENTRYAMT: r.entry, RUMMYROOM_PLAYER: r.players[0],
  })),
}));

// Two decks and two printed jokers; rank 0..12 is A..K, 13 the printed joker.
function card(id, suit, rank) {
  return {
    cardId: id, cardIndex: suit < 0 ? 52 : suit * 13 + rank, cardTitle: rank === 13 ? 'Joker' : TITLES[rank],
    cardType: suit < 0 ? 'JOKER' : SUITS[suit], cardValue: rank === 13 ? 0 : (rank === 0 || rank >= 10 ? 10 : rank + 1),
  };
}
function newDeck(rng) {
  const cards = [];
  for (let d = 0; d < 2; d++) for (let s = 0; s < 4; s++) for (let r = 0; r < 13; r++) cards.push(card(cards.length, s, r));
  cards.push(card(cards.length, -1, 13), card(cards.length + 1, -1, 13));
  for (let i = cards.length - 1; i > 0; i--) { const j = rng.int(0, i); [cards[i], cards[j]] = [cards[j], cards[i]]; }
  return cards;
}
const rankOf = (c) => (c.cardTitle === 'Joker' ? 13 : TITLES.indexOf(c.cardTitle));

// The meld rules, as the client's AIBrainScript has them: the printed jokers and the cut joker's rank
// (the aces when a printed joker is cut) are wild.
function isWild(t, c) { const w = rankOf(t.joker) === 13 ? 0 : rankOf(t.joker); return rankOf(c) === 13 || rankOf(c) === w; }
function isRun(ranks, jokers) {
  if (ranks.length === 0) return true;
  return [0, 13].some((ace) => {
    const v = ranks.map((r) => (r === 0 ? ace : r)).sort((a, b) => a - b);
    return v.every((x, i) => i === 0 || x !== v[i - 1]) && v[v.length - 1] - v[0] + 1 - v.length <= jokers;
  });
}
function isPure(g) { return g.length >= 3 && g.every((c) => rankOf(c) !== 13 && c.cardType === g[0].cardType) && isRun(g.map(rankOf), 0); }
function isSequence(t, g) {
  const real = g.filter((c) => !isWild(t, c));
  return isPure(g) || (g.length >= 3 && real.every((c) => c.cardType === real[0].cardType) && isRun(real.map(rankOf), g.length - real.length));
}
function isSet(t, g) {
  const real = g.filter((c) => !isWild(t, c));
  return g.length >= 3 && g.length <= 4 && real.length > 0 && real.every((c) => rankOf(c) === rankOf(real[0]))
    && new Set(real.map((c) => c.cardType)).size === real.length;
}
const handPoints = (t, hand) => Math.min(MAX_POINTS, hand.reduce((sum, c) => sum + (isWild(t, c) ? 0 : c.cardValue), 0));

const tables = {};
let nextTable = 1;
const rng = seeded(3004);

game(3004, (io) => {
  const emit = (t, event, data) => io.to(t.id).emit(event, data);
  const seat = (t, userId) => t.seats.find((s) => s.userId === String(userId));
  const tableOf = (d) => tables[d && d.tableId];
  const alive = (t) => t.seats.filter((s) => !s.out);

  function sit(t, socket, d, name, avatar) {
    if (!seat(t, d.userId)) {
      t.seats.push({ userId: String(d.userId), userName: name || `USER_${d.userId}`, avatar: Number(avatar) || 0, socket, hand: [], points: MAX_POINTS, out: false });
    }
    socket.join(t.id);
  }

  function newTable(d, isPrivate) {
    const room = ROOMS.find((r) => r.id === String(d.roomId)) || ROOMS[0];
    const id = isPrivate ? String(rng.int(100000, 999999)) : `T${nextTable++}`;
    tables[id] = { id, room, isPrivate, size: Math.max(2, Number(d.players) || 2), value: String(d.value || room.values[0]), seats: [], state: 'waiting', history: {} };
    return tables[id];
  }

  function privateDetails(t) {
    return t ? { success: 1, message: 'Room found', data: [{ tableId: t.id }], value: t.value, players: String(t.size), Id: t.room.id }
      : { success: 0, message: 'Room not found', data: [], value: '0', players: '0', Id: '' };
  }

  function countdown(t) {
    let left = WAIT_SECONDS;
    const tick = () => {
      if (t.state !== 'waiting') return;
      if (t.seats.length === 0) { delete tables[t.id]; return; }
      emit(t, 'waitingCountdown', left);
      if (left-- > 0) { t.timer = setTimeout(tick, 1000); return; }
      for (let i = 1; t.seats.length < t.size; i++) {
        t.seats.push({ userId: `90${nextTable}${i}`, userName: `Guest ${i}`, avatar: 0, bot: true, hand: [], points: MAX_POINTS, out: false });
      }
      start(t);
    };
    tick();
  }

  function start(t) {
    clearTimeout(t.timer);
    t.state = 'playing';
    t.deck = newDeck(rng);
    t.joker = t.deck.pop();
    for (let i = 0; i < 13; i++) for (const s of t.seats) s.hand.push(t.deck.pop());
    t.open = [t.deck.pop()];
    t.dealer = rng.int(0, t.seats.length - 1);
    for (const s of t.seats) {
      if (!s.socket) continue;
      s.socket.emit('playerObject', t.seats.map((o, i) => ({
        tableId: t.id, userId: Number(o.userId), userName: o.userName, privateAvatarIndex: o.avatar, isDealer: i === t.dealer, cards: o === s ? o.hand : [],
      })));
      s.socket.emit('jocker', t.joker);
    }
    t.turn = t.dealer;
    t.timer = setTimeout(() => nextTurn(t), 2500); // the deal's animation
  }

  function nextTurn(t) {
    if (t.state !== 'playing') return;
    do { t.turn = (t.turn + 1) % t.seats.length; } while (t.seats[t.turn].out);
    const s = t.seats[t.turn];
    s.taken = null;
    emit(t, 'remainingCardsAndTurn', { userId: Number(s.userId), openCard: t.open[t.open.length - 1] || null });
    let left = TURN_SECONDS;
    const tick = () => {
      emit(t, 'cardDropTimeCount', { userId: Number(s.userId), time: left });
      if (left-- > 0) { t.timer = setTimeout(tick, 1000); return; }
      if (s.taken) throwCard(t, s, s.taken); else nextTurn(t);
    };
    if (!s.bot) { tick(); return; }
    t.timer = setTimeout(() => {
      draw(t, s, 'nextcard');
      const worst = s.hand.filter((c) => !isWild(t, c)).sort((a, b) => b.cardValue - a.cardValue)[0] || s.hand[0];
      t.timer = setTimeout(() => throwCard(t, s, worst), 500);
    }, 1000);
  }

  function draw(t, s, from) {
    if (from === 'openCard' && t.open.length === 0) return;
    if (from !== 'openCard' && t.deck.length === 0) t.deck = t.open.splice(0, t.open.length - 1);
    const c = from === 'openCard' ? t.open.pop() : t.deck.pop();
    s.hand.push(c);
    s.taken = c;
    if (from === 'openCard') (t.history[s.userId] = t.history[s.userId] || []).push(c);
    emit(t, 'getCard', { userId: Number(s.userId), cardThrow: from, getcard: c });
  }

  function throwCard(t, s, c) {
    clearTimeout(t.timer);
    s.hand.splice(s.hand.indexOf(c), 1);
    t.open.push(c);
    (t.history[s.userId] = t.history[s.userId] || []).push(c);
    emit(t, 'dropCard', { userId: Number(s.userId), card: c });
    nextTurn(t);
  }

  // The player leaves the round with these points; the round ends when one player is left, or when
  // only stand-in players are (the one holding the fewest points wins).
  function out(t, s, points) {
    s.out = true;
    s.points = points;
    const left = alive(t);
    if (left.length === 1) finish(t, left[0]);
    else if (left.every((o) => o.bot)) finish(t, left.reduce((a, b) => (handPoints(t, a.hand) <= handPoints(t, b.hand) ? a : b)));
    else if (t.seats[t.turn] === s) { clearTimeout(t.timer); nextTurn(t); }
  }

  function finish(t, winner) {
    clearTimeout(t.timer);
    t.state = 'over';
    t.results = t.seats.map((s) => ({
      userId: Number(s.userId), isWinner: s === winner,
      points: s === winner ? 0 : (s.out || !s.bot ? s.points : handPoints(t, s.hand)),
    }));
    emit(t, 'tableResults', t.results);
  }

  function show(t, s, d) {
    const groups = ((d.cardGroup && d.cardGroup.groups) || []).map((g) => g.map((c) => s.hand.find((h) => h.cardId === Number(c.cardId))));
    const cards = [].concat(...groups);
    const right = s.hand.length === 14 && cards.length === 13 && cards.every((c) => c) && new Set(cards).size === 13
      && groups.every((g) => isSequence(t, g) || isSet(t, g)) && groups.some(isPure) && groups.filter((g) => isSequence(t, g)).length >= 2;
    if (!right) { out(t, s, MAX_POINTS); return; }
    s.hand = cards;
    finish(t, s);
  }

  io.on('connection', (socket) => {
    const mine = (d) => { const t = tableOf(d); const s = t && seat(t, d.userId); return t && t.state === 'playing' && s && !s.out ? [t, s] : []; };
    const onTurn = (d) => { const [t, s] = mine(d); return t && t.seats[t.turn] === s ? [t, s] : []; };

    socket.on('joinRoom', (d) => {
      const key = (t) => t.state === 'waiting' && !t.isPrivate && t.room.id === String(d.roomId) && t.size === Number(d.players) && t.value === String(d.value);
      const t = Object.values(tables).find((x) => key(x) && x.seats.length < x.size) || newTable(d, false);
      sit(t, socket, d, d.userName, 0);
      if (t.seats.length === 1) countdown(t);
      else if (t.seats.length === t.size) start(t);
    });
    socket.on('createPrivateRoom', (d) => socket.emit('getPrivateRoomDetails', privateDetails(newTable(d, true))));
    socket.on('getPrivateRoomDetails', (d) => { const t = tableOf(d); socket.emit('getPrivateRoomDetails', privateDetails(t && t.state === 'waiting' ? t : null)); });
    socket.on('joinPrivateRoom', (d) => {
      const t = tableOf(d);
      if (!t || t.state !== 'waiting' || t.seats.length >= t.size) { socket.emit('getPrivateRoomDetails', privateDetails(null)); return; }
      sit(t, socket, d, d.privateName, d.privateAvatarIndex);
      if (t.seats.length === t.size) start(t);
    });
    socket.on('getCard', (d) => { const [t, s] = onTurn(d); if (t && !s.taken) draw(t, s, d.cardThrow === 'openCard' ? 'openCard' : 'nextcard'); });
    socket.on('dropCard', (d) => {
      const [t, s] = onTurn(d);
      const c = t && s.taken && s.hand.find((h) => h.cardId === Number(d.card && d.card.cardId));
      if (!c) return;
      s.points = Math.min(MAX_POINTS, Number(d.cardPoint) || 0);
      throwCard(t, s, c);
    });
    socket.on('sendShowCards', (d) => { const [t, s] = onTurn(d); if (t && s.taken) show(t, s, d); });
    socket.on('dropRound', (d) => { const [t, s] = mine(d); if (t) out(t, s, Math.min(MAX_POINTS, Number(d.point) || 0)); });
    socket.on('getDiscardDetails', (d) => {
      const t = tableOf(d);
      socket.emit('getDiscardDetails', t ? t.seats.map((s) => ({ userId: Number(s.userId), disCards: t.history[s.userId] || [] })) : []);
    });
    socket.on('oldMatchResult', (d) => { const t = tableOf(d); socket.emit('oldMatchResult', (t && t.results) || []); });
    socket.on('userReconnect', (d) => { const t = tableOf(d); const s = t && seat(t, d.userId); if (s) { s.socket = socket; socket.join(t.id); socket.emit('userReconnectMsg', { tableId: t.id }); } });
    socket.on('leftFromTable', (d) => {
      const t = tableOf(d);
      const s = t && seat(t, d.userId);
      if (!s) return;
      socket.leave(t.id);
      s.socket = null;
      if (t.state === 'waiting') t.seats.splice(t.seats.indexOf(s), 1);
      else if (t.state === 'playing' && !s.out) out(t, s, t.room.middle || MAX_POINTS);
    });
    // A lost connection keeps the seat for userReconnect; a table nobody real is connected to stops.
    socket.on('disconnect', () => {
      for (const t of Object.values(tables)) {
        const s = t.seats.find((o) => o.socket === socket);
        if (!s) continue;
        s.socket = null;
        if (t.state === 'waiting') t.seats.splice(t.seats.indexOf(s), 1);
        else if (t.seats.every((o) => !o.socket)) { clearTimeout(t.timer); t.state = 'over'; }
      }
    });
  });
});

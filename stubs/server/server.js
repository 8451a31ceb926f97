// The stand-in of the game servers: NOT the real server. It lets the Unity scripts in src/ run
// against this machine. It listens on 127.0.0.1 on every port the code names; every port serves the
// same REST routes (one express app), and each port has its own socket.io server on which an area
// file may run the game whose URL in src/ names that port. State lives in memory; every outcome comes
// from one seeded random generator, so runs are repeatable.
//
// Settings (environment): SEED (default 1), ROUND_SECONDS (round length of the bet games, default 10),
// LOG=1 prints every request.
//
// Area files (every other .js here: assets.js, lobby.js, ...) require this module and use:
//   app                  the express app (routes are served on every port)
//   game(port, fn)       fn(io) is called with that port's socket.io Server once it exists; several
//                        areas may serve one port (each ignores what its clients don't send)
//   ios[port]            the socket.io Server of a port (after start)
//   state, rng, seeded(n), settings, reply(res, obj)
'use strict';
const fs = require('fs');
const http = require('http');
const express = require('express');
const multer = require('multer');
const { Server } = require('socket.io');

const HOST = '127.0.0.1';
const PORTS = [3000, 3001, 3002, 3003, 3004, 3005, 3006, 3007, 3008, 3009, 3010, 3011, 3012, 3032, 5000];

const settings = {
  seed: parseInt(process.env.SEED || '1', 10) || 0,
  roundSeconds: Number(process.env.ROUND_SECONDS || 10),
  log: !!process.env.LOG,
};

// mulberry32: a small seeded generator; returns a float in [0, 1).
function seeded(n) {
  let a = (settings.seed + (n | 0) * 0x9e3779b9) >>> 0;
  const next = () => {
    a = (a + 0x6d2b79f5) >>> 0;
    let t = a;
    t = Math.imul(t ^ (t >>> 15), t | 1);
    t ^= t + Math.imul(t ^ (t >>> 7), t | 61);
    return ((t ^ (t >>> 14)) >>> 0) / 4294967296;
  };
  next.int = (min, max) => min + Math.floor(next() * (max - min + 1)); // whole number in [min, max]
  next.pick = (list) => list[Math.floor(next() * list.length)];
  return next;
}
const rng = seeded(0);

const state = { users: {}, wallets: {}, kyc: {}, transactions: [], bets: [], rooms: {}, nextUserId: 1001 };

const app = express();
const games = {};
const game = (port, fn) => { (games[port] = games[port] || []).push(fn); };
const ios = {};
const reply = (res, obj) => res.type('application/json').send(JSON.stringify(obj));

module.exports = { app, game, ios, state, rng, seeded, settings, reply, HOST, PORTS };

if (settings.log) app.use((req, res, next) => { console.log(req.method, req.originalUrl); next(); });

// Bodies: multipart (WWWForm with files) through multer; anything else is read as text and taken as
// JSON when it looks like JSON (whatever the content type says), else as a urlencoded form.
const upload = multer({ storage: multer.memoryStorage() }).any();
function parseBody(raw) {
  const text = raw.trim();
  if (!text) return {};
  let decoded = text;
  try { decoded = decodeURIComponent(text.replace(/\+/g, ' ')); } catch (e) { /* keep raw */ }
  for (const s of [text, decoded]) {
    if (/^[[{]/.test(s)) { try { return JSON.parse(s); } catch (e) { /* not JSON */ } }
  }
  return Object.fromEntries(new URLSearchParams(text));
}
app.use((req, res, next) => {
  if (req.body) return next(); // routed anew (app.handle): read already
  if (req.is('multipart/form-data')) return upload(req, res, next);
  let raw = '';
  req.setEncoding('utf8');
  req.on('data', (chunk) => { raw += chunk; });
  req.on('end', () => { req.rawBody = raw; req.body = parseBody(raw); next(); });
  req.on('error', next);
});

// One file per area: every other .js file of this folder.
for (const file of fs.readdirSync(__dirname).sort()) {
  if (file.endsWith('.js') && file !== 'server.js') require(`./${file}`);
}

// Whatever no area answers: a JSON refusal the client can parse, naming what is missing.
app.use((req, res) => {
  res.status(404);
  reply(res, { success: 0, status: false, message: `not in the stand-in: ${req.method} ${req.path}`, result: {} });
});
app.use((err, req, res, next) => { // eslint-disable-line no-unused-vars
  console.error(err);
  res.status(500);
  reply(res, { success: 0, status: false, message: String(err.message || err), result: {} });
});

function start() {
  const servers = [];
  let bound = 0;
  for (const port of PORTS) {
    const server = http.createServer(app);
    server.on('error', (err) => {
      console.error(`stand-in server: cannot listen on ${HOST}:${port}: ${err.message}`);
      process.exit(1);
    });
    const io = new Server(server, { cors: { origin: '*' } });
    ios[port] = io;
    for (const fn of games[port] || []) fn(io);
    server.listen(port, HOST, () => {
      if (++bound === PORTS.length) console.log('stand-in server listening');
    });
    servers.push(server);
  }
  const stop = () => {
    for (const port of PORTS) ios[port].close();
    for (const s of servers) s.closeAllConnections();
    process.exit(0);
  };
  process.on('SIGTERM', stop);
  process.on('SIGINT', stop);
}

if (require.main === module) start();
module.exports.start = start;

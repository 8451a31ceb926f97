// Stand-in server, assets: asset bundles and images (any port).
// A bundle URL's last path segment is its key in prefabs.json; the answer is
// {"assets": {"<assetName>": ["ComponentType", ...]}}, the component data the C# AssetBundle
// stand-in builds the prefab from. Any GET of a .png/.jpg/.jpeg/.gif path answers a blank 1x1 PNG.
'use strict';
const path = require('path');
const fs = require('fs');
const { app, reply } = require('./server');

const prefabs = JSON.parse(fs.readFileSync(path.join(__dirname, 'prefabs.json'), 'utf8'));
const BLANK_PNG = Buffer.from(
  'iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR42mNgAAIAAAUAAen63NgAAAAASUVORK5CYII=', 'base64');

app.get(/\.(png|jpe?g|gif)$/i, (req, res) => {
  res.type('image/png').send(BLANK_PNG);
});

app.get('*', (req, res, next) => {
  const key = decodeURIComponent(req.path.replace(/\/+$/, '').split('/').pop() || '');
  const assets = Object.prototype.hasOwnProperty.call(prefabs.bundles, key) ? prefabs.bundles[key] : null;
  if (!assets) return next();
  reply(res, { assets });
});

module.exports = { prefabs, BLANK_PNG };

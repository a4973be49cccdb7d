// Stand-in for the ephemeris service the planisphere's daily table came from; writes the table with astronomy-engine.
// Usage: node ephemeris.js OUTPUT_PATH
var fs = require('fs');
var path = require('path');
var Astronomy = require('astronomy-engine');

var BODIES = [['SUN', 'Sun'], ['MOO', 'Moon'], ['MER', 'Mercury'], ['VEN', 'Venus'],
              ['MAR', 'Mars'], ['JUP', 'Jupiter'], ['SAT', 'Saturn']];

function num(x) {
  var s = x.toFixed(2);
  if (s === '360.00' || s === '-0.00') s = '0.00';
  return s.padStart(6);
}

var out = process.argv[2];
if (!out) { console.error('usage: node ephemeris.js OUTPUT_PATH'); process.exit(2); }

var lines = [];
var day = Date.UTC(2018, 0, 1), end = Date.UTC(2028, 11, 31);
for (; day <= end; day += 86400000) {
  var date = new Date(day);
  var time = Astronomy.MakeTime(date);
  var rot = Astronomy.Rotation_EQJ_EQD(time);
  lines.push('UTC  ' + date.toISOString().substring(0, 10) + ' 00:00');
  BODIES.forEach(function (b) {
    var vec = Astronomy.RotateVector(rot, Astronomy.GeoVector(b[1], time, true));
    var eq = Astronomy.EquatorFromVector(vec);
    var ra = ((eq.ra * 15) % 360 + 360) % 360;
    lines.push(b[0] + '                  ' + num(ra) + '                 ' + num(eq.dec));
  });
}

fs.mkdirSync(path.dirname(path.resolve(out)), { recursive: true });
fs.writeFileSync(out, lines.join('\n') + '\n');

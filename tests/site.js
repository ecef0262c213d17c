// Starts the built demo site (DemoWebApp/host/serve.sh) on a free loopback port for the tests,
// with the test page tests/site beside it at /t/, and opens Debian's Chromium through playwright-core.
const { spawn } = require('node:child_process');
const fs = require('node:fs');
const net = require('node:net');
const path = require('node:path');

const UA = 'Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Safari/537.36';

function freePort() {
  return new Promise((resolve, reject) => {
    const server = net.createServer();
    server.listen(0, '127.0.0.1', () => {
      const { port } = server.address();
      server.close(() => resolve(port));
    });
    server.on('error', reject);
  });
}

async function startSite() {
  const port = await freePort();
  const demo = path.join(__dirname, '..', 'DemoWebApp');
  const tests = path.join(__dirname, 'site');
  fs.cpSync(path.join(demo, 'bin'), path.join(tests, 'bin'), { recursive: true });
  const child = spawn('bash', [path.join(demo, 'host', 'serve.sh'), `127.0.0.1:${port}`], {
    env: { ...process.env, EXTRA_APPS: `/t:${tests}` },
    stdio: 'ignore',
  });
  const url = `http://127.0.0.1:${port}`;
  for (let i = 0; i < 240; i++) {
    try {
      const res = await fetch(`${url}/Service.asmx/HelloWorld`, { method: 'POST', headers: { 'Content-Type': 'application/json', 'User-Agent': UA }, body: '{}' });
      if (res.ok) return { url, stop: () => child.kill('SIGTERM') };
    } catch (e) { /* not up yet */ }
    await new Promise((r) => setTimeout(r, 500));
  }
  child.kill('SIGTERM');
  throw new Error('the site did not start');
}

// Opens the url in a new Chromium; the page's script errors collect in errors.
async function openPage(url) {
  const { chromium } = require('playwright-core');
  const browser = await chromium.launch({
    executablePath: '/usr/bin/chromium',
    args: ['--no-sandbox', '--disable-gpu', '--disable-background-networking', '--disable-component-update', '--disable-sync', '--no-first-run'],
  });
  const page = await browser.newPage();
  const errors = [];
  page.on('pageerror', (e) => errors.push(e.message));
  await page.goto(url);
  return { page, errors, close: () => browser.close() };
}

// Loads an ASP.NET page and posts its form back with the given fields changed, as a browser would.
async function postBack(url, fields) {
  const page = await (await fetch(url, { headers: { 'User-Agent': UA } })).text();
  const form = new URLSearchParams();
  for (const [, name, value] of page.matchAll(/<input type="hidden" name="([^"]+)" id="[^"]*" value="([^"]*)"/g)) {
    form.set(name, value.replace(/&amp;/g, '&').replace(/&#39;/g, "'").replace(/&quot;/g, '"').replace(/&lt;/g, '<').replace(/&gt;/g, '>'));
  }
  for (const [name, value] of Object.entries(fields)) form.set(name, value);
  const res = await fetch(url, { method: 'POST', headers: { 'User-Agent': UA, 'Content-Type': 'application/x-www-form-urlencoded' }, body: form.toString() });
  return res.text();
}

// The text of the element with this id in an HTML page.
function textOf(html, id) {
  const match = html.match(new RegExp(`id="${id}"[^>]*>([^<]*)<`));
  return match ? match[1] : null;
}

module.exports = { UA, startSite, openPage, postBack, textOf };

// The control's calls that the demo page does not make, on the test page tests/site/Rules.aspx:
// rendering, the values rules on postback, single mode, custom functions, UpdateControl, ResetControl.
const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { UA, startSite, openPage, postBack, textOf } = require('./site');

let site;
before(async () => { site = await startSite(); });
after(() => site.stop());

// Posts the multi control's values field and returns what the page reports of it.
async function report(values, query = '') {
  const html = await postBack(`${site.url}/t/Rules.aspx${query}`, { multivaluesHiddenField: values, reportButton: 'Report' });
  const text = textOf(html, 'report').replace(/&lt;/g, '<').replace(/&gt;/g, '>');
  return Object.fromEntries(text.split('|').map((part) => part.split('=')));
}

test('two controls render one stylesheet link, their web resources and a client object each', async () => {
  const get = (path) => fetch(`${site.url}${path.replace(/&amp;/g, '&')}`, { headers: { 'User-Agent': UA } });
  const html = await (await get('/t/Rules.aspx')).text();
  const css = [...html.matchAll(/<link id="SampleControlCss" href="([^"]+)"/g)];
  assert.strictEqual(css.length, 1);
  assert.match(await (await get(css[0][1])).text(), /\.acc_cbox/);
  const scripts = await Promise.all([...html.matchAll(/<script src="(\/t\/WebResource[^"]+)"/g)].map(async (m) => (await get(m[1])).text()));
  assert.ok(scripts.some((s) => s.includes('function aCControl(')));
  const gif = await get(html.match(/'url\(([^)]+)\)'/)[1]);
  assert.strictEqual(gif.headers.get('content-type'), 'image/gif');
  const calls = [...html.matchAll(/var (ctrl_\w+) = new aCControl\(\n([\s\S]*?)\);/g)];
  assert.deepStrictEqual(calls.map((c) => c[1]), ['ctrl_multi', 'ctrl_single']);
  const args = calls[0][2].trim().split(/, \n/);
  assert.strictEqual(args.length, 19);
  // No server handlers: neither pick nor delete posts back. Multiple, Insertable, custom functions, 2 last-used words.
  assert.deepStrictEqual([args[10], args[12], args[14], args[15], args[16], args[17], args[18]], ["'0'", "'0'", "'1'", "'1'", "'picked'", "'deleted'", "'2'"]);
});

test('picked values come trimmed and without repeats, typed words trimmed, lower-cased and repeated', async () => {
  assert.deepStrictEqual(await report('# 5 #7#5#?  Foo BAR #?foo bar#'), { values: '5,7', strings: '5,7', ints: '5,7', longs: '5,7', added: 'foo bar,foo bar', selected: 'foo bar' });
  assert.deepStrictEqual(await report(''), { values: '', strings: '', ints: '', longs: '', added: '', selected: '' });
  assert.strictEqual((await report('#?  foo BAR #', '?title=1')).added, 'Foo Bar');
});

test('ValuesAsInt and ValuesAsLong throw their message for a value that is not a number', async () => {
  const r = await report('#5#x1#');
  assert.strictEqual(r.strings, '5,x1');
  assert.strictEqual(r.ints, 'Could not parse Values (List<object>) element(s) to int.');
  assert.strictEqual(r.longs, 'Could not parse Values (List<object>) element(s) to long.');
  assert.strictEqual((await report('#5#99999999999#')).longs, '5,99999999999');
});

test('the dirty-word filter drops typed words holding a dirty word in any case, and keeps the rest', async () => {
  assert.deepStrictEqual(await report('#5#?oh DARN it#?Heckle#?clean#5#', '?filter=1'), { values: '5', strings: '5', ints: '5', longs: '5', added: 'clean', selected: '5' });
  assert.strictEqual((await report('#?oh darn#')).added, 'oh darn');
  assert.deepStrictEqual(await report('#?oh darn#?heck#', '?filter=1'), { values: '', strings: '', ints: '', longs: '', added: '', selected: '' });
});

test('in the browser: single mode replaces, custom functions run, Update and Reset re-render the box', async () => {
  const { page, errors, close } = await openPage(`${site.url}/t/Rules.aspx`);
  try {
    const box = (id) => page.evaluate((ul) => [...document.querySelectorAll(`#${ul} li`)].map((li) => li.textContent.replace(/\s*X\s*$/, '').trim()), `${id}myUl`);
    const pick = async (id, prefix) => {
      await page.click(`#${id}keyWordTextBox`);
      await page.keyboard.type(prefix);
      await page.waitForSelector('body > ul li >> visible=true');
      await page.keyboard.press('Enter');
    };
    await pick('single', 'ke');
    await pick('single', 'ma');
    assert.deepStrictEqual(await box('single'), ['Madonna']);
    assert.strictEqual(await page.inputValue('#singlevaluesHiddenField'), '#11#');

    await pick('multi', 'ke');
    await page.click('#ctrl_multi_1 a');
    assert.strictEqual(await page.textContent('#log'), '+Keanu Reeves-Edward Norton');
    assert.deepStrictEqual(await box('multi'), ['Brad Pitt', 'Keanu Reeves']);

    await page.click('#updateButton');
    await page.waitForSelector('#ctrl_multi_7');
    assert.deepStrictEqual(await box('multi'), ['Al Pacino']);

    await page.click('#multikeyWordTextBox');
    await page.keyboard.type('xyz');
    await page.waitForSelector('#multiaddExtraItemPanel >> visible=true');
    await page.click('#resetButton');
    await page.waitForSelector('#ctrl_multi_1');
    assert.deepStrictEqual(await box('multi'), ['Edward Norton', 'Brad Pitt']);
    assert.strictEqual(await page.inputValue('#multivaluesHiddenField'), '#1#2#');
    assert.strictEqual(await page.inputValue('#multikeyWordTextBox'), '');
    assert.strictEqual(await page.evaluate(() => document.activeElement.id), 'multikeyWordTextBox');
    await page.keyboard.type('ke');
    await page.waitForSelector('body > ul li >> visible=true');
    await page.keyboard.press('Enter');
    assert.deepStrictEqual(await box('multi'), ['Edward Norton', 'Brad Pitt', 'Keanu Reeves']);
    assert.deepStrictEqual(errors, []);
  } finally {
    await close();
  }
});

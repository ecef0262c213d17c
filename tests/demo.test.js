// The demo site: start, the page, the suggestion service and the Get values postback.
const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { UA, startSite, openPage, postBack, textOf } = require('./site');

let site;
before(async () => { site = await startSite(); });
after(() => site.stop());

test('the page shows the control version and the last-used words in the box and the repeater', async () => {
  const html = await (await fetch(`${site.url}/Default.aspx`, { headers: { 'User-Agent': UA } })).text();
  assert.strictEqual(textOf(html, 'versionLabel'), 'AutoCompleteControl v 1.0.0');
  const names = ['Edward Norton', 'Brad Pitt', 'Britney Spears'];
  assert.deepStrictEqual([...html.matchAll(/<li id="ctrl_suggestor1_(\d+)"[^>]*><a [^>]*>([^<]*) </g)].map((m) => [m[1], m[2]]), [['1', names[0]], ['2', names[1]], ['3', names[2]]]);
  assert.deepStrictEqual([...html.matchAll(/<div class="word">([^<]*)<\/div>/g)].map((m) => m[1]), names);
  assert.match(html, /id="suggestor1valuesHiddenField" name="suggestor1valuesHiddenField" value="#1#2#3#"/);
});

test('the service suggests at most count words containing the prefix, ignoring case', async () => {
  const call = async (method, body) => {
    const res = await fetch(`${site.url}/Service.asmx/${method}`, { method: 'POST', headers: { 'Content-Type': 'application/json', 'User-Agent': UA }, body: JSON.stringify(body) });
    return (await res.json()).d;
  };
  const words = (items) => items.map((item) => JSON.parse(item)).map((w) => `${w.Second}:${w.First}`);
  assert.deepStrictEqual(words(await call('GetWordSuggestions', { prefixText: 'KE', count: 10, contextKey: '0' })), ['5:Keanu Reeves', '6:Kevin Spacey']);
  assert.deepStrictEqual(words(await call('GetWordSuggestions', { prefixText: 'e', count: 3, contextKey: '0' })), ['1:Edward Norton', '3:Britney Spears', '4:James Hetfield']);
  assert.strictEqual(await call('HelloWorld', {}), 'Hello World');
});

test('Get values shows the picked ids, the typed words HTML-encoded and the picked words', async () => {
  const html = await postBack(`${site.url}/Default.aspx`, { suggestor1valuesHiddenField: '#1#6#?<i>Neo</i>#', getValuesButton: 'Get values' });
  assert.strictEqual(textOf(html, 'selectedValsLabel'), '1, 6');
  assert.strictEqual(textOf(html, 'newlyAddedValsLabel'), '&lt;i&gt;neo&lt;/i&gt;');
  assert.deepStrictEqual([...html.matchAll(/<div class="word">([^<]*)<\/div>/g)].map((m) => m[1]), ['Edward Norton', 'Kevin Spacey']);
  assert.notStrictEqual(textOf(html, 'timerLabel'), '');
});

test('in the browser, the textbox shows its watermark and typing two letters lists the matches', async () => {
  const { page, errors, close } = await openPage(`${site.url}/Default.aspx`);
  try {
    const textBox = page.locator('#suggestor1keyWordTextBox');
    assert.strictEqual(await textBox.inputValue(), 'type a name');
    await textBox.click();
    await page.keyboard.type('ke');
    await page.waitForSelector('.acc_list li');
    assert.deepStrictEqual(await page.locator('.acc_list li').allTextContents(), ['Keanu Reeves', 'Kevin Spacey']);
    assert.deepStrictEqual(errors, []);
  } finally {
    await close();
  }
});

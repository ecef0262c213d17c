// The control's client half on the demo page: each pick, add and delete round-trips through the
// control's hidden buttons and refreshes the page's labels.
const { test, before, after, beforeEach, afterEach } = require('node:test');
const assert = require('node:assert');
const { startSite, openPage } = require('./site');

let site;
let page;
let opened;
before(async () => { site = await startSite(); });
after(() => site.stop());
beforeEach(async () => {
  opened = await openPage(`${site.url}/Default.aspx`);
  page = opened.page;
});
afterEach(async () => {
  await opened.close();
  assert.deepStrictEqual(opened.errors, []);
});

const textBox = '#suggestor1keyWordTextBox';

// Waits for the round trip that the last action started, then reads the box and the labels.
async function afterRoundTrip(selectedVals) {
  await page.waitForFunction((want) => document.getElementById('selectedValsLabel').textContent === want, selectedVals);
  return page.evaluate(() => ({
    box: [...document.querySelectorAll('#suggestor1myUl li')].map((li) => li.textContent.replace(/\s*X\s*$/, '').trim()),
    values: document.getElementById('suggestor1valuesHiddenField').value,
    added: document.getElementById('newlyAddedValsLabel').textContent,
    words: [...document.querySelectorAll('.word')].map((w) => w.textContent),
  }));
}

async function suggest(prefix) {
  await page.click(textBox);
  await page.keyboard.type(prefix);
  await page.waitForSelector('.acc_list li');
}

test('picking a suggestion by mouse or by keys adds the word to the box and the labels', async () => {
  await suggest('ke');
  await page.click('.acc_list li:nth-child(2)');
  let state = await afterRoundTrip('1, 2, 3, 6');
  assert.deepStrictEqual(state.box, ['Edward Norton', 'Brad Pitt', 'Britney Spears', 'Kevin Spacey']);
  assert.strictEqual(state.values, '#1#2#3#6#');
  assert.deepStrictEqual(state.words, state.box);
  await suggest('ma');
  await page.keyboard.press('ArrowDown');
  await page.keyboard.press('Enter');
  state = await afterRoundTrip('1, 2, 3, 6, 11');
  assert.deepStrictEqual(state.box.slice(3), ['Kevin Spacey', 'Madonna']);
  assert.strictEqual(await page.inputValue(textBox), '');
  assert.strictEqual(await page.$eval(textBox, (e) => e.style.backgroundImage), 'none');
});

test('a typed word is added by Enter or by a click on the hint; an empty textbox adds nothing', async () => {
  await page.click(textBox);
  await page.keyboard.press('Enter');
  await page.keyboard.type('  Neo ');
  await page.waitForSelector('#suggestor1addExtraItemPanel >> text=press Enter now to add');
  await page.keyboard.press('Enter');
  let state = await afterRoundTrip('1, 2, 3');
  assert.strictEqual(state.added, 'neo');
  await page.keyboard.type('<b>Trinity');
  await page.click('#suggestor1addExtraItemPanel');
  await page.waitForFunction(() => document.getElementById('newlyAddedValsLabel').textContent.includes('trinity'));
  state = await afterRoundTrip('1, 2, 3');
  assert.deepStrictEqual(state.box, ['Edward Norton', 'Brad Pitt', 'Britney Spears', 'Neo', '<b>Trinity']);
  assert.strictEqual(state.values, '#1#2#3#?Neo#?<b>Trinity#');
  assert.strictEqual(state.added, 'neo, <b>trinity');
});

test('a word is deleted by its X, or by Backspace twice in the empty textbox', async () => {
  await page.click('#ctrl_suggestor1_2 a');
  let state = await afterRoundTrip('1, 3');
  assert.deepStrictEqual(state.box, ['Edward Norton', 'Britney Spears']);
  await page.click(textBox);
  await page.keyboard.press('Backspace');
  assert.strictEqual(await page.getAttribute('#ctrl_suggestor1_3', 'class'), 'acc_itemOnDelete');
  await page.keyboard.press('Backspace');
  state = await afterRoundTrip('1');
  assert.deepStrictEqual(state.box, ['Edward Norton']);
  assert.strictEqual(state.values, '#1#');
  assert.deepStrictEqual(state.words, ['Edward Norton']);
});

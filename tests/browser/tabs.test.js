const test = require('node:test');
const assert = require('node:assert');
const { EXAMPLE_URL, PAGES_URL, launch, open, postBack } = require('./browser');

let context;
test.before(async () => { context = await launch(); });
test.after(() => context.close());

// The left image of each header and the urls the strip paints headers with.
const headers = (page, strip) => page.evaluate((strip) => ({
  left: window[strip].Items.map((item) => document.getElementById(item.Images[0]).src),
  centre: window[strip].Items.map((item) => document.getElementById(item.Images[1]).style.backgroundImage),
  selected: new URL(window[strip].SelectedImages[0], location.href).href,
  normal: new URL(window[strip].TabImages[0], location.href).href,
  over: new URL(window[strip].OverImages[0], location.href).href,
}), strip);

test('a header click switches panel and images, and the selection survives a postback', async () => {
  const page = await open(context, EXAMPLE_URL + 'Default.aspx');
  assert.ok(await page.isVisible('text=Content of the first tab.'));
  await page.click('text=Second');
  assert.ok(await page.isVisible('text=Content of the second tab.'));
  assert.ok(!(await page.isVisible('text=Content of the first tab.')));
  let h = await headers(page, 'Tabs_');
  assert.deepStrictEqual(h.left, [h.normal, h.selected, h.normal]);
  assert.notStrictEqual(h.centre[0], h.centre[1]);
  await page.hover('text=Third');
  assert.strictEqual((await headers(page, 'Tabs_')).left[2], h.over);
  await page.hover('text=Second');
  h = await headers(page, 'Tabs_');
  assert.deepStrictEqual(h.left, [h.normal, h.selected, h.normal]);
  await postBack(page, '#Submit');
  assert.match(await page.textContent('#Result'), /SelectedIndex=1/);
  assert.ok(await page.isVisible('text=Content of the second tab.'));
  h = await headers(page, 'Tabs_');
  assert.deepStrictEqual(h.left, [h.normal, h.selected, h.normal]);
});

test('an empty strip renders, and a tab added in Page_Load works and calls the client function', async () => {
  const page = await open(context, PAGES_URL + 'Tabs.aspx');
  assert.strictEqual(await page.evaluate(() => Empty_.Items.length), 0);
  assert.strictEqual(await page.evaluate(() => Added_.Items.length), 2);
  await page.click('text=Added in code');
  assert.ok(!(await page.isVisible('text=Declared content')));
  assert.deepStrictEqual(await page.evaluate(() => tabEvents), [1]);
  await postBack(page, '#Submit');
  assert.strictEqual(await page.textContent('#Result'), '1');
  const h = await headers(page, 'Added_');
  assert.deepStrictEqual(h.left, [h.normal, h.selected]);
  await page.click('text=Declared');
  assert.ok(await page.isVisible('text=Declared content'));
  await postBack(page, '#Submit');
  assert.strictEqual(await page.textContent('#Result'), '0');
  assert.deepStrictEqual(page.errors, []);
});

const test = require('node:test');
const assert = require('node:assert');
const { EXAMPLE_URL, PAGES_URL, launch, open, postBack } = require('./browser');

let context;
test.before(async () => { context = await launch(); });
test.after(() => context.close());

const contentShown = (page) => page.isVisible('text=Content of the collapsable panel.');

test('the image collapses and expands the panel, and a collapse survives a postback', async () => {
  const page = await open(context, EXAMPLE_URL + 'Default.aspx');
  const minimize = await page.$eval('#Panel img', (image) => image.src);
  assert.ok(await contentShown(page));
  await page.click('#Panel img');
  assert.ok(!(await contentShown(page)));
  const maximize = await page.$eval('#Panel img', (image) => image.src);
  assert.notStrictEqual(maximize, minimize);
  await postBack(page, '#Submit');
  assert.match(await page.textContent('#Result'), /Collapsed=True/);
  assert.ok(!(await contentShown(page)));
  assert.strictEqual(await page.$eval('#Panel img', (image) => image.src), maximize);
  await page.click('#Panel img');
  assert.ok(await contentShown(page));
  assert.strictEqual(await page.$eval('#Panel img', (image) => image.src), minimize);
  await postBack(page, '#Submit');
  assert.match(await page.textContent('#Result'), /Collapsed=False/);
});

test('a panel collapsed on the server expands first, with its own images and client functions, '
  + 'and a form larger than 16 KB posts back', async () => {
  const page = await open(context, PAGES_URL + 'Panel.aspx');
  assert.ok(!(await page.isVisible('text=Panel content')));
  assert.match(await page.$eval('#Panel img', (image) => image.src), /\/max\.gif$/);
  await page.click('#Panel img');
  assert.ok(await page.isVisible('text=Panel content'));
  assert.match(await page.$eval('#Panel img', (image) => image.src), /\/min\.gif$/);
  await page.click('#Panel img');
  assert.deepStrictEqual(await page.evaluate(() => panelEvents), ['expanded Panel', 'collapsed Panel']);
  const posted = page.waitForRequest((request) => request.method() === 'POST');
  await postBack(page, '#Submit');
  assert.ok((await posted).postData().length > 16 * 1024);
  assert.strictEqual(await page.textContent('#Result'), 'True');
});

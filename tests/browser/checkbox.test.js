const test = require('node:test');
const assert = require('node:assert');
const { EXAMPLE_URL, PAGES_URL, launch, open, postBack } = require('./browser');

let context;
test.before(async () => { context = await launch(); });
test.after(() => context.close());

const imageOf = (page, id) => page.$eval('#' + id + ' img', (image) => image.src);
const images = (page, name) => page.evaluate((name) => window[name].map((url) => new URL(url, location.href).href), name);

test('clicks cycle the three states and the server reads each back with CheckStateChanged', async () => {
  const page = await open(context, EXAMPLE_URL + 'Default.aspx');
  for (const [state, index] of [['Checked', 1], ['Indeterminate', 2], ['Unchecked', 0]]) {
    await postBack(page, '#Check');
    assert.match(await page.textContent('#Result'), new RegExp('CheckState=' + state + '; CheckStateChanged=True'));
    assert.strictEqual(await imageOf(page, 'Check'), (await images(page, 'checkBTS_Images'))[index]);
  }
});

test('without ThreeState a click toggles two states, with over, down and out images', async () => {
  const page = await open(context, PAGES_URL + 'CheckBox.aspx');
  const normal = await images(page, 'checkBTS_Images');
  await page.hover('#TwoStates');
  assert.strictEqual(await imageOf(page, 'TwoStates'), (await images(page, 'checkBTS_OverImages'))[0]);
  await page.mouse.down();
  assert.strictEqual(await imageOf(page, 'TwoStates'), (await images(page, 'checkBTS_DownImages'))[0]);
  await page.mouse.up();
  assert.strictEqual(await imageOf(page, 'TwoStates'), normal[1]);
  await page.click('#TwoStates');
  await page.click('#TwoStates');
  await page.mouse.move(0, 0);
  assert.strictEqual(await imageOf(page, 'TwoStates'), normal[1]);
  await postBack(page, '#Submit');
  assert.strictEqual(await page.textContent('#Result'), 'Checked,True');
});

test('a disabled box shows its disabled image and ignores clicks', async () => {
  const page = await open(context, PAGES_URL + 'CheckBox.aspx');
  const before = await imageOf(page, 'Disabled');
  assert.match(before, /WebResource\.axd/);
  assert.notStrictEqual(before, (await images(page, 'checkBTS_Images'))[1]);
  await page.click('#Disabled');
  assert.strictEqual(await imageOf(page, 'Disabled'), before);
  assert.deepStrictEqual(page.errors, []);
});

const test = require('node:test');
const assert = require('node:assert');
const { EXAMPLE_URL, PAGES_URL, launch, open, postBack } = require('./browser');

let context;
test.before(async () => { context = await launch(); });
test.after(() => context.close());

const popUpShown = (page) => page.evaluate(() => document.getElementById(Calendar_.CalendarPanel).style.display == 'block');
const header = (page) => page.evaluate(() => document.getElementById(Calendar_.MonthToInner).textContent + ' ' +
  document.getElementById(Calendar_.YearToInner).textContent);
const textBox = (page) => page.evaluate(() => document.getElementById(Calendar_.TextBox).value);
const openPopUp = (page) => page.click('img[onclick="Calendar_.Show();"]');
const clickIn = (page, id, text) => page.evaluate(([id, text]) => Array.from(document.getElementById(Calendar_[id])
  .querySelectorAll('td[onclick], div[onclick]')).find((element) => element.textContent == text).click(), [id, text]);

test('a day picked in another month shows in the Format and the server reads it as SelectedDate', async () => {
  const page = await open(context, EXAMPLE_URL + 'Default.aspx');
  const months = ['January', 'February', 'March', 'April', 'May', 'June', 'July', 'August', 'September', 'October',
    'November', 'December'];
  const today = new Date();
  const next = new Date(today.getFullYear(), today.getMonth() + 1, 15);
  assert.strictEqual(await textBox(page), '');
  await openPopUp(page);
  assert.ok(await popUpShown(page));
  assert.strictEqual(await header(page), months[today.getMonth()] + ' ' + today.getFullYear());
  await page.click('[onclick="Calendar_.IncMonth();"]');
  assert.strictEqual(await header(page), months[next.getMonth()] + ' ' + next.getFullYear());
  await clickIn(page, 'Content', '15');
  assert.ok(!(await popUpShown(page)));
  assert.strictEqual(await textBox(page), '15 ' + months[next.getMonth()] + ' ' + next.getFullYear());
  await postBack(page, '#Submit');
  const month = String(next.getMonth() + 1).padStart(2, '0');
  assert.match(await page.textContent('#Result'), new RegExp('SelectedDate=15/' + month + '/' + next.getFullYear()));
  assert.strictEqual(await textBox(page), '15 ' + months[next.getMonth()] + ' ' + next.getFullYear());
});

test('a date set in Page_Load shows in Spanish in a Format with backslashes, with day names and week numbers, and the lists pick month and year', async () => {
  const page = await open(context, PAGES_URL + 'Calendar.aspx');
  assert.strictEqual(await textBox(page), 'Jueves 29\\02\\2024');
  await openPopUp(page);
  assert.strictEqual(await header(page), 'Febrero 2024');
  const grid = await page.evaluate(() => Array.from(document.getElementById(Calendar_.Content).querySelectorAll('tr'),
    (row) => row.cells[0].textContent));
  assert.deepStrictEqual(grid, ['Sem', '5', '6', '7', '8', '9']);
  const names = await page.$$eval('#' + await page.evaluate(() => Calendar_.Content) + ' tr:first-child td',
    (cells) => cells.map((cell) => cell.textContent));
  assert.deepStrictEqual(names.slice(2), ['Dom', 'Lun', 'Mar', 'Mie', 'Jue', 'Vie', 'Sab']);
  await page.click('[onclick="Calendar_.PopUpMonth();"] table');
  await clickIn(page, 'SelectMonth', 'Marzo');
  await page.click('[onclick="Calendar_.PopUpYear();"] table');
  await clickIn(page, 'SelectYear_', '2025');
  assert.strictEqual(await header(page), 'Marzo 2025');
  assert.ok(await popUpShown(page));
  assert.ok(!(await page.isVisible('#' + await page.evaluate(() => Calendar_.SelectYear_))));
  await clickIn(page, 'Content', '3');
  assert.strictEqual(await textBox(page), 'Lunes 03\\03\\2025');
  await postBack(page, '#Submit');
  assert.strictEqual(await page.textContent('#Result'), '03/03/2025');
});

test('Clear Date empties the date, and a click outside closes the pop-up', async () => {
  const page = await open(context, PAGES_URL + 'Calendar.aspx');
  await openPopUp(page);
  await page.mouse.click(600, 400);
  assert.ok(!(await popUpShown(page)));
  await openPopUp(page);
  await page.click('text=Clear Date');
  assert.ok(!(await popUpShown(page)));
  assert.strictEqual(await textBox(page), '');
  await postBack(page, '#Submit');
  assert.strictEqual(await page.textContent('#Result'), '01/01/0001');
  assert.deepStrictEqual(page.errors, []);
});

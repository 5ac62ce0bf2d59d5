// Opens pages of the served sites in Debian's chromium. The sites are served by ../../start.sh,
// which test.sh starts: EXAMPLE_URL for example/, PAGES_URL for tests/browser/site/.
const fs = require('fs');
const os = require('os');
const path = require('path');
const { chromium } = require('playwright-core');

const EXAMPLE_URL = process.env.EXAMPLE_URL || 'http://127.0.0.1:8180/';
const PAGES_URL = process.env.PAGES_URL || 'http://127.0.0.1:8190/';

async function launch() {
  const dir = fs.mkdtempSync(path.join(os.tmpdir(), 'chromium-'));
  return chromium.launchPersistentContext(dir, {
    executablePath: '/usr/bin/chromium',
    headless: true,
    args: ['--no-sandbox', '--disable-gpu', '--disable-quic', '--no-first-run', '--disable-background-networking',
      '--disable-component-update', '--disable-sync'],
  });
}

// Opens a page and fails on a server error; script errors are kept in page.errors for the test to check.
async function open(context, url) {
  const page = await context.newPage();
  page.errors = [];
  page.on('pageerror', (error) => page.errors.push(error.message));
  const response = await page.goto(url);
  if (response.status() !== 200)
    throw new Error(url + ' answered ' + response.status());
  return page;
}

// Clicks something that posts the form back and waits for the new page, which must answer 200.
async function postBack(page, selector) {
  const [response] = await Promise.all([page.waitForNavigation(), page.click(selector)]);
  if (response.status() !== 200)
    throw new Error('the postback answered ' + response.status());
}

module.exports = { EXAMPLE_URL, PAGES_URL, launch, open, postBack };

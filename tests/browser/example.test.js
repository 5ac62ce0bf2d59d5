const test = require('node:test');
const assert = require('node:assert');
const { EXAMPLE_URL, launch, open } = require('./browser');

test('the example page loads without a server error and every image it shows answers 200', async () => {
  const context = await launch();
  try {
    const page = await open(context, EXAMPLE_URL + 'Default.aspx');
    const urls = await page.evaluate(() => {
      const found = Array.from(document.images, (image) => image.src);
      for (const element of document.querySelectorAll('[style*="background-image"]'))
        found.push(new URL(element.style.backgroundImage.slice(4, -1).replace(/"/g, ''), location.href).href);
      return found;
    });
    assert.ok(urls.length >= 15);
    for (const url of new Set(urls)) {
      const response = await page.request.get(url);
      assert.strictEqual(response.status(), 200, url);
    }
    assert.deepStrictEqual(page.errors, []);
  } finally {
    await context.close();
  }
});

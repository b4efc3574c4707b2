// Runs the album player (src/Resources/album.js) on a page of the form Album.Render writes.
const test = require('node:test');
const assert = require('node:assert');
const fs = require('node:fs');
const path = require('node:path');
const { JSDOM } = require('jsdom');

const albumJs = fs.readFileSync(path.join(__dirname, '..', 'src', 'Resources', 'album.js'), 'utf8');
const pictures = [
    ['Pictures/a.jpg', 'A', 'a', 400, 300],
    ['Pictures/b.jpg', 'B', 'b', 100, 50],
    ['Pictures/2009/c.jpg', 'C', 'c', 200, 400]
];

// The page with the script that Album.CreateJavascript writes for these entries and settings.
function album(entries, settings) {
    const urls = ['loading', 'first', 'left', 'right', 'last', 'play', 'pause', 'stop', 'nopic']
        .map(n => 'pbox.' + n + 'url="' + n + '.gif";').join('');
    const script = 'function showAlbum_a(){var arr=new Array();'
        + entries.map(e => 'arr.push(' + JSON.stringify(e) + ');').join('')
        + 'var pbox = new photoBox();pbox.weburl="http://localhost/team";' + urls + settings
        + 'pbox.add(arr);pbox.init();}\nshowAlbum_a();';
    const dom = new JSDOM('<script>' + albumJs + '</script><div class="album"><div class="caption"><select></select>'
        + '<span id="albumTipBox"></span></div><div id="albumBox"></div></div><script>' + script + '</script>',
        { runScripts: 'dangerously' });
    const doc = dom.window.document;
    return {
        dom,
        tip: () => doc.getElementById('albumTipBox').textContent,
        photo: () => doc.querySelector('.albumPhoto'),
        click: name => doc.querySelector('img[src="' + name + '.gif"]').click()
    };
}

test('shows the pictures scaled to fit and moves as the buttons say', () => {
    const a = album(pictures, 'pbox.autoplay=false;pbox.width=200;pbox.height=200;');
    const p = a.photo();
    assert.deepStrictEqual([p.src, p.width, p.height, a.tip()], ['http://localhost/team/Pictures/a.jpg', 200, 150, '1/3 A']);
    a.click('right');
    assert.deepStrictEqual([p.width, p.height, a.tip()], [100, 50, '2/3 B']);
    a.click('last');
    assert.deepStrictEqual([p.src, p.width, p.height, a.tip()], ['http://localhost/team/Pictures/2009/c.jpg', 100, 200, '3/3 C']);
    a.click('first');
    assert.strictEqual(a.tip(), '1/3 A');
    a.click('left');
    assert.strictEqual(a.tip(), '3/3 C');

    const empty = album([], '');
    assert.strictEqual(empty.dom.window.document.querySelector('#albumBox img').getAttribute('src'), 'nopic.gif');
});

test('autoplay goes round from the last picture; pause holds, stop returns to the first', async () => {
    const wait = ms => new Promise(r => setTimeout(r, ms));
    const a = album(pictures, 'pbox.delay=30;');
    a.click('last');
    for (let i = 0; i < 100 && a.tip() === '3/3 C'; i++) await wait(5);
    assert.strictEqual(a.tip(), '1/3 A');
    a.click('pause');
    const held = a.tip();
    await wait(100);
    assert.strictEqual(a.tip(), held);
    a.click('play');
    a.click('stop');
    await wait(100);
    assert.strictEqual(a.tip(), '1/3 A');
    a.dom.window.close();
});

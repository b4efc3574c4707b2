/*
 * album.js: photoBox, the slide show player of the Album web part.
 * Album.CreateJavascript sets the fields, hands the pictures over with add() and calls init(); that
 * script runs just after <div id="albumBox">, and <span id="albumTipBox"> stands beside the folder list.
 */
function photoBox() {
    //资源URL
    this.weburl = "";
    this.loadingurl = "";
    this.firsturl = "";
    this.lefturl = "";
    this.righturl = "";
    this.lasturl = "";
    this.playurl = "";
    this.pauseurl = "";
    this.stopurl = "";
    this.nopicurl = "";

    // Settings: each keeps its default where the web part writes nothing.
    this.autoplay = true;
    this.delay = 3000; //毫秒
    this.width = 200;
    this.height = 200;
    this.allowRandom = false;

    this.pictures = new Array(); //[url, title, description, width, height]
    this.index = 0;
    this.timer = null;
}

/*
 * 添加图片：arr 的每项为 [url, title, description, width, height]
 */
photoBox.prototype.add = function (arr) {
    for (var i = 0; i < arr.length; i++) this.pictures.push(arr[i]);
};

/*
 * 初始化：在 albumBox 中建立相框和按钮，显示第一张图片
 */
photoBox.prototype.init = function () {
    var self = this;
    var box = document.getElementById("albumBox");
    this.tip = document.getElementById("albumTipBox");

    if (this.pictures.length == 0) {
        this.element(box, "img", "albumNoPicture", this.nopicurl);
        return;
    }

    //随机顺序
    if (this.allowRandom) {
        for (var i = this.pictures.length - 1; i > 0; i--) {
            var j = Math.floor(Math.random() * (i + 1));
            var p = this.pictures[i];
            this.pictures[i] = this.pictures[j];
            this.pictures[j] = p;
        }
    }

    // The loading image stands in the frame until the picture has loaded.
    var frame = this.element(box, "div", "albumPicture");
    this.loading = this.element(frame, "img", "albumLoading", this.loadingurl);
    this.photo = this.element(frame, "img", "albumPhoto");
    this.photo.onload = function () {
        self.loading.style.display = "none";
        self.photo.style.display = "";
    };
    this.title = this.element(box, "div", "albumTitle");
    this.description = this.element(box, "div", "albumDescription");

    var buttons = this.element(box, "div", "albumButtons");
    this.element(buttons, "img", "albumButton", this.firsturl).onclick = function () { self.show(0); };
    this.element(buttons, "img", "albumButton", this.lefturl).onclick = function () { self.show(self.index - 1); };
    this.element(buttons, "img", "albumButton", this.righturl).onclick = function () { self.show(self.index + 1); };
    this.element(buttons, "img", "albumButton", this.lasturl).onclick = function () { self.show(self.pictures.length - 1); };
    this.element(buttons, "img", "albumButton", this.playurl).onclick = function () { self.play(); };
    this.element(buttons, "img", "albumButton", this.pauseurl).onclick = function () { self.pause(); };
    this.element(buttons, "img", "albumButton", this.stopurl).onclick = function () { self.pause(); self.show(0); };

    this.show(0);
    if (this.autoplay) this.play();
};

/*
 * 显示第 i 张图片（两端循环），按比例缩小到 width x height 之内
 */
photoBox.prototype.show = function (i) {
    var n = this.pictures.length;
    this.index = (i + n) % n;
    var p = this.pictures[this.index];
    var scale = Math.min(1, this.width / p[3], this.height / p[4]);

    this.loading.style.display = "";
    this.photo.style.display = "none";
    this.photo.width = Math.round(p[3] * scale);
    this.photo.height = Math.round(p[4] * scale);
    this.photo.alt = p[1];
    this.photo.src = this.weburl + "/" + p[0];

    this.text(this.title, p[1]);
    this.text(this.description, p[2]);
    this.text(this.tip, (this.index + 1) + "/" + n + " " + p[1]);
};

/*
 * 播放：每 delay 毫秒显示下一张，最后一张之后回到第一张
 */
photoBox.prototype.play = function () {
    var self = this;
    if (this.timer == null)
        this.timer = setInterval(function () { self.show(self.index + 1); }, this.delay);
};

/*
 * 暂停
 */
photoBox.prototype.pause = function () {
    if (this.timer != null) clearInterval(this.timer);
    this.timer = null;
};

/*
 * 在 parent 中添加元素
 */
photoBox.prototype.element = function (parent, tag, className, src) {
    var e = document.createElement(tag);
    e.className = className;
    if (src) e.src = src;
    return parent.appendChild(e);
};

/*
 * 设置元素的文本
 */
photoBox.prototype.text = function (e, s) {
    e.innerHTML = "";
    e.appendChild(document.createTextNode(s));
};

using System.Web.UI;

// Resources embedded in this assembly and served through WebResource.axd (see Album.SetResourceUrl).
[assembly: WebResource("AlbumManager.Resources.album.js", "text/javascript")]
[assembly: WebResource("AlbumManager.Resources.album.css", "text/css")]
[assembly: WebResource("AlbumManager.Resources.images.loading.gif", "image/gif")]
[assembly: WebResource("AlbumManager.Resources.images.button_first.gif", "image/gif")]
[assembly: WebResource("AlbumManager.Resources.images.button_left.gif", "image/gif")]
[assembly: WebResource("AlbumManager.Resources.images.button_right.gif", "image/gif")]
[assembly: WebResource("AlbumManager.Resources.images.button_last.gif", "image/gif")]
[assembly: WebResource("AlbumManager.Resources.images.button_play.gif", "image/gif")]
[assembly: WebResource("AlbumManager.Resources.images.button_pause.gif", "image/gif")]
[assembly: WebResource("AlbumManager.Resources.images.button_stop.gif", "image/gif")]
[assembly: WebResource("AlbumManager.Resources.images.no.jpg", "image/jpeg")]

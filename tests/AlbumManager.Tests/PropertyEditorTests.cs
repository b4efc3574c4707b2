using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Xunit;

namespace AlbumManager.Tests
{
    /// <summary>
    /// Drives PropertyEditor as the EditorZone does: SyncChanges, then ApplyChanges, on a stand-in site
    /// with two webs, the first holding a picture library and a document library that is not one.
    /// </summary>
    public class PropertyEditorTests
    {
        private static readonly Guid Web1 = Guid.NewGuid(), Web2 = Guid.NewGuid();
        private static readonly Guid Pictures = Guid.NewGuid(), Documents = Guid.NewGuid();

        private readonly Album _album = new Album();
        private readonly PropertyEditor _editor = new PropertyEditor();

        public PropertyEditorTests()
        {
            SPSite site = new SPSite(
                new SPWeb(Web1, "Home", "http://localhost/",
                    new SPPictureLibrary(Pictures, "Pictures", new SPFolder("Pictures", new SPListItem[0])),
                    new SPList(Documents, "Documents", SPBaseType.DocumentLibrary)),
                new SPWeb(Web2, "Team", "http://localhost/team"));
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.Items[typeof(SPSite)] = site;

            // On .NET Framework the EditorZone hands the editor its part; Mono keeps it in this field.
            typeof(EditorPart).GetField("webPartToEdit", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_editor, _album);

            _album.WebID = Web1.ToString();
            _album.PictureDocID = Pictures.ToString();
        }

        [Fact]
        public void SyncThenApplyKeepsEverySetting()
        {
            _album.AllowRandom = false;
            _album.AutoPlay = false;
            _album.Delay = 7;
            _album.PictureWidth = 320;
            _album.PictureHeight = 240;
            _album.CustomCss = ".album{color:red}";

            _editor.SyncChanges();
            Assert.True(_editor.ApplyChanges());

            Assert.Equal(Web1.ToString(), _album.WebID);
            Assert.Equal(Pictures.ToString(), _album.PictureDocID);
            Assert.False(_album.AllowRandom);
            Assert.False(_album.AutoPlay);
            Assert.Equal(7, _album.Delay);
            Assert.Equal(320, _album.PictureWidth);
            Assert.Equal(240, _album.PictureHeight);
            Assert.Equal(".album{color:red}", _album.CustomCss);
        }

        [Fact]
        public void RefusedEditSavesNothing()
        {
            // The list that is not a picture library is not offered, so no library is chosen;
            // the user also switches to the other web.
            _album.PictureDocID = Documents.ToString();
            _editor.SyncChanges();
            _editor.Controls.OfType<DropDownList>().First().SelectedValue = Web2.ToString();

            Assert.False(_editor.ApplyChanges());
            Assert.Equal(Web1.ToString(), _album.WebID);
        }

        [Fact]
        public void SizeThatIsNoNumberIsSavedAsTheDefault()
        {
            _editor.SyncChanges();
            _editor.Controls.OfType<TextBox>().ElementAt(1).Text = "abc";

            Assert.True(_editor.ApplyChanges());
            Assert.Equal(200, _album.PictureWidth);
        }
    }
}

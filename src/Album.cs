/*
 * Shows pictures from a SharePoint picture library as a browser slideshow inside a web part. On
 * load it first checks that a web ID and a library ID are set and that the page is in browse mode.
 * It then opens the site collection, web and library with elevated privileges and keeps them open
 * until unload. On the first request it stores resource URLs, fills the folder dropdown and turns
 * the chosen folder's pictures into a JavaScript snippet, all kept in view state. A folder change
 * rebuilds that snippet, and Render writes the styles, the container markup and the stored script,
 * or only the message once an error is flagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;

namespace AlbumManager
{
    /// <summary>
    /// Settings marked Personalizable are edited through the PropertyEditor returned by
    /// CreateEditorParts, which writes them back in ApplyChanges.
    /// </summary>
    public class Album : WebPart
    {
        /// <summary>
        /// Holds a GUID as text; Album_Load parses it with new Guid, and an empty value stops
        /// loading with a message.
        /// </summary>
        private string _webid = "";//站点集ID
        /// <summary>
        /// GUID text of the picture library inside the web named by _webid, looked up in that web's
        /// Lists.
        /// </summary>
        private string _docid = "";//文档库ID
        private bool _allowRandom = true;//允许图片随机显示
        private bool _autoPlay = true;//允许自动播放
        /// <summary>
        /// In seconds; CreateJavascript multiplies it by 1000, so 3 becomes a delay of 3000, and
        /// emits no delay when it is zero or below.
        /// </summary>
        private int _delay = 3; //图片显示时间（秒)
        /// <summary>
        /// In pixels; also the fallback width for a picture with no stored width in GetPictureInfo,
        /// and no width is emitted when it is zero or below.
        /// </summary>
        private int _picWidth = 200; //图片显示宽度
        private int _picHeight = 200; //图片显示高度
        private string _customCss = ""; //自定义样式
        /// <summary>
        /// Set only by ShowError and kept in a field rather than view state, so each request starts
        /// with it false.
        /// </summary>
        private bool _isError = false; //是否有错误

        /// <summary>
        /// Disposed in OnUnload after _web, and only when it was opened.
        /// </summary>
        private SPSite _site = null; //提升权限后打开的站点集
        private SPWeb _web = null; //图片库所在站点
        /// <summary>
        /// Assigned by the elevated delegate in Album_Load; BindFolderList and BindPictureList read
        /// it through PictureLibrary, so they must run after that delegate.
        /// </summary>
        private SPPictureLibrary _library = null;

        private Literal lblMsg;
        /// <summary>
        /// Lists the library's folders; its selected value is a server-relative folder URL, or
        /// empty for the whole library.
        /// </summary>
        private DropDownList ddlFolder;

        #region WebPart Properties
        /// <summary>
        /// 站点ID
        /// </summary>
        [Personalizable]
        public string WebID
        {
            get { return _webid; }
            set { _webid = value; }
        }
        /// <summary>
        /// 图片库ID
        /// </summary>
        [Personalizable]
        public string PictureDocID
        {
            get { return _docid; }
            set { _docid = value; }
        }
        /// <summary>
        /// 允许随机播放
        /// </summary>
        [Personalizable]
        public bool AllowRandom
        {
            get { return _allowRandom; }
            set { _allowRandom = value; }
        }
        /// <summary>
        /// 允许自动播放
        /// </summary>
        [Personalizable]
        public bool AutoPlay
        {
            get { return _autoPlay; }
            set { _autoPlay = value; }
        }
        /// <summary>
        /// 图片显示间隔
        /// </summary>
        [Personalizable]
        public int Delay
        {
            get { return _delay; }
            set { _delay = value; }
        }
        /// <summary>
        /// 图片显示宽度
        /// </summary>
        [Personalizable]
        public int PictureWidth
        {
            get { return _picWidth; }
            set { _picWidth = value; }
        }
        /// <summary>
        /// 图片显示高度
        /// </summary>
        [Personalizable]
        public int PictureHeight
        {
            get { return _picHeight; }
            set { _picHeight = value; }
        }
        /// <summary>
        /// 自定义样式
        /// </summary>
        [Personalizable]
        public string CustomCss
        {
            get { return _customCss; }
            set { _customCss = value; }
        } 
        #endregion

        #region Properties
        /// <summary>
        /// 图片库子文件夹
        /// </summary>
        protected string PictureLibraryFolder
        {
            // An empty string, which is also what comes back when nothing is stored, makes
            // BindPictureList use the whole library instead of one folder.
            get { return ViewState["PictureLibraryFolder"] == null ? String.Empty : ViewState["PictureLibraryFolder"].ToString(); }
            set { ViewState["PictureLibraryFolder"] = value; }
        }

        /// <summary>
        /// 网站URL
        /// </summary>
        protected string WebURL
        {
            get { return ViewState["WebURL"] == null ? String.Empty : ViewState["WebURL"].ToString(); }
            set { ViewState["WebURL"] = value; }
        }
        /// <summary>
        /// 相册JS
        /// </summary>
        protected string JS
        {
            // Holds the script built by CreateJavascript; keeping it in view state lets a postback
            // that doesn't change folders render the same slideshow without reading the library
            // again.
            get { return ViewState["JS"] == null ? String.Empty : ViewState["JS"].ToString(); }
            set { ViewState["JS"] = value; }
        }
        /// <summary>
        /// 是否出错
        /// </summary>
        protected bool IsError
        {
            get { return _isError; }
        }
        /// <summary>
        /// 图片库
        /// </summary>
        protected SPPictureLibrary PictureLibrary
        {
            get { return _library; }
        }

        /// <summary>
        /// 读取时的图片URL
        /// </summary>
        protected string LoadingPictureUrl
        {
            // Like the other resource URLs below, it is set once by SetResourceUrl on the first
            // request and read back from view state on later postbacks.
            get { return ViewState["LoadingUrl"] == null ? string.Empty : ViewState["LoadingUrl"].ToString(); }
            set { ViewState["LoadingUrl"] = value; }
        }

        /// <summary>
        /// 第一张图片的URL
        /// </summary>
        protected string FirstPictureUrl
        {
            get { return ViewState["FirstPictureUrl"] == null ? string.Empty : ViewState["FirstPictureUrl"].ToString(); }
            set { ViewState["FirstPictureUrl"] = value; }
        }

        /// <summary>
        /// 向左的图片URL
        /// </summary>
        protected string LeftPictureUrl
        {
            get { return ViewState["LeftPictureUrl"] == null ? string.Empty : ViewState["LeftPictureUrl"].ToString(); }
            set { ViewState["LeftPictureUrl"] = value; }
        }

        /// <summary>
        /// 向右的图片URL
        /// </summary>
        protected string RightPictureUrl
        {
            get { return ViewState["RightPictureUrl"] == null ? string.Empty : ViewState["RightPictureUrl"].ToString(); }
            set { ViewState["RightPictureUrl"] = value; }
        }

        /// <summary>
        /// 最后一张图片的URL
        /// </summary>
        protected string LastPictureUrl
        {
            get { return ViewState["LastPictureUrl"] == null ? string.Empty : ViewState["LastPictureUrl"].ToString(); }
            set { ViewState["LastPictureUrl"] = value; }
        }

        /// <summary>
        /// 无图片时的默认URL
        /// </summary>
        protected string NoPictureUrl
        {
            get { return ViewState["NoPictureUrl"] == null ? string.Empty : ViewState["NoPictureUrl"].ToString(); }
            set { ViewState["NoPictureUrl"] = value; }
        }

        /// <summary>
        /// 播放按钮的URL
        /// </summary>
        protected string PlayPictureUrl
        {
            get { return ViewState["PlayPictureUrl"] == null ? string.Empty : ViewState["PlayPictureUrl"].ToString(); }
            set { ViewState["PlayPictureUrl"] = value; }
        }

        /// <summary>
        /// 暂停按钮的URL
        /// </summary>
        protected string PausePictureUrl
        {
            get { return ViewState["PausePictureUrl"] == null ? string.Empty : ViewState["PausePictureUrl"].ToString(); }
            set { ViewState["PausePictureUrl"] = value; }
        }

        /// <summary>
        /// 停止按钮的URL
        /// </summary>
        protected string StopPictureUrl
        {
            get { return ViewState["StopPictureUrl"] == null ? string.Empty : ViewState["StopPictureUrl"].ToString(); }
            set { ViewState["StopPictureUrl"] = value; }
        }

        /// <summary>
        /// JS固件的URL
        /// </summary>
        protected string JSUrl
        {
            get { return ViewState["JSUrl"] == null ? string.Empty : ViewState["JSUrl"].ToString(); }
            set { ViewState["JSUrl"] = value; }
        }

        /// <summary>
        /// CSS固件的URL
        /// </summary>
        protected string CSSUrl
        {
            get { return ViewState["CSSUrl"] == null ? string.Empty : ViewState["CSSUrl"].ToString(); }
            set { ViewState["CSSUrl"] = value; }
        } 
        #endregion

        #region Events
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Creates lblMsg and ddlFolder now, so the handler below can be attached and the
            // dropdown exists before view state and posted values are loaded.
            EnsureChildControls();//确保控件已随WebPart加载
            
            //子目录改变
            ddlFolder.SelectedIndexChanged += (sender, args) => {
                this.PictureLibraryFolder = ddlFolder.SelectedValue;
                this.BindPictureList();
            };

            // Loading is done in Load rather than here, after personalized property values have
            // been applied.
            this.Load += new EventHandler(Album_Load);//绑定加载事件
            base.OnInit(e);
        }

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Album_Load(object sender, EventArgs e)
        {
            //提升权限
            SPSecurity.CodeToRunElevated runWithElevated = new SPSecurity.CodeToRunElevated(() =>
            {
                //当前站点集
                // Opened again here, so it carries the elevated token and not the user's.
                _site = new SPSite(SPControl.GetContextSite(Context).ID);
                //当前站点
                Guid webid = new Guid(this.WebID);
                // The site and web stay open while the library is used, and are disposed in OnUnload.
                _web = _site.OpenWeb(webid);
                WebURL = _web.Url;

                //图片库
                Guid docid = new Guid(this.PictureDocID);
                _library = _web.Lists[docid] as SPPictureLibrary;

                // ShowError also sets IsError, which the caller checks as soon as the elevated
                // call returns.
                if (_library == null)
                {
                    ShowError("拸楊梑善硌隅腔芞\uF6BC踱﹝");
                }
            });

            // These checks run before the delegate above is invoked; building the delegate runs
            // none of its code.
            if (string.IsNullOrEmpty(this.WebID))
            {
                ShowError("\uF798扢离芞\uF6BC踱垀婓腔厙桴﹝");
                return;
            }

            if (string.IsNullOrEmpty(this.PictureDocID))
            {
                ShowError("\uF798扢离芞\uF6BC踱靡﹝");
                return;
            }
            //设计模式
            if (this.WebPartManager.DisplayMode != WebPartManager.BrowseDisplayMode)
            {
                ShowError("\uF798笭陔輛\uF835珜醱ㄛ眕妏窒璃揭衾銡擬耀宒﹝");
                return;
            }

            try
            {
                //提升当前HttpContext的权限
                SPSecurity.RunWithElevatedPrivileges(runWithElevated);
                // Stops here when the delegate found no picture library under the given ID; the
                // message it set is what Render shows.
                if (IsError) return; //图片库未找到

                // Postbacks skip this block and reuse the URLs, dropdown items and script restored
                // from view state.
                if (!this.Page.IsPostBack)
                {
                    this.SetResourceUrl();//设置资源URL（图片、JS、CSS）
                    this.BindFolderList();//绑定文件夹列表
                    this.BindPictureList();//绑定图片列表
                }
                //注册JS 文件
                if (!this.Page.ClientScript.IsClientScriptBlockRegistered("album_js"))
                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "album_js", "<script type=\"text/javascript\" src=\"" + this.JSUrl + "\"></script>");
            }
            catch (Exception ex)
            {
                // Turns failures such as a malformed GUID in WebID or PictureDocID, or a web that
                // can't be opened, into the message shown on the page.
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 页面卸载
        /// </summary>
        /// <param name="e"></param>
        protected override void OnUnload(EventArgs e)
        {
            // The web is disposed before its site collection; either may still be null when
            // loading stopped early.
            if (_web != null) _web.Dispose();
            if (_site != null) _site.Dispose();
            base.OnUnload(e);
        }

        /// <summary>
        /// 创建属性编辑器
        /// </summary>
        /// <returns></returns>
        public override EditorPartCollection CreateEditorParts()
        {
            List<EditorPart> eparts = new List<EditorPart>();

            PropertyEditor editor = new PropertyEditor();
            // Deriving the editor ID from this part's ID gives several albums on one page distinct
            // editor IDs.
            editor.ID = this.ID + "__PropertyEditor";
            eparts.Add(editor);

            return new EditorPartCollection(eparts);
        } 
        #endregion

        #region Child Controls
        protected override void CreateChildControls()
        {
            // With view state off, a message appears only on the request that set it.
            lblMsg = new Literal() { EnableViewState = false };
            this.Controls.Add(lblMsg);

            // AutoPostBack posts the page as soon as a folder is picked, which raises the handler
            // attached in OnInit.
            ddlFolder = new DropDownList() { AutoPostBack = true };
            this.Controls.Add(ddlFolder);

            base.CreateChildControls();
        }
        #endregion

        #region Method
        protected override void Render(HtmlTextWriter writer)
        {
            // Written first, so an error message shows even when the rest of the output is
            // skipped.
            this.lblMsg.RenderControl(writer);

            if (IsError) return;

            // Rewriting '</' as '<\/' keeps text such as '</style>' inside the custom CSS from
            // ending the style element early; with no custom CSS the embedded stylesheet is
            // linked.
            if (!string.IsNullOrEmpty(CustomCss))
                writer.Write("<style type=\"text/css\">" + CustomCss.Replace("</", "<\\/") + "</style>");
            else
                writer.Write("<link type=\"text/css\" href=\"" + CSSUrl + "\" rel=\"stylesheet\" />");

            writer.Write("<div class=\"album\">");
            writer.Write("<div class=\"caption\">");
            ddlFolder.RenderControl(writer);
            writer.Write("<span id=\"albumTipBox\"></span>");
            writer.Write("</div>");
            writer.Write("<div id=\"albumBox\"></div>");
            writer.Write("</div>");

            // The script comes after the album markup, so the elements it works with are already
            // in the page when it runs.
            writer.Write("<script type=\"text/javascript\">" + this.JS + "</script>");
        }

        /// <summary>
        /// 绑定文件夹列表
        /// </summary>
        private void BindFolderList()
        {
            // Both inserts go to index 0 after binding, so the items end up as the whole-library
            // entry with an empty value, then the root folder, then the subfolders depth first.
            SPSecurity.RunWithElevatedPrivileges(() =>
            {
                IList<FolderInfo> list = new List<FolderInfo>();
                SPFolder folder = this.PictureLibrary.RootFolder;
                // Starting at level 1 gives first-level folders one indent unit, which sets them
                // apart from the root entry.
                GetSubFolders(folder, ref list, 1);

                ddlFolder.DataSource = list;
                ddlFolder.DataTextField = "Name";
                ddlFolder.DataValueField = "Value";
                ddlFolder.DataBind();
                //根目录
                ddlFolder.Items.Insert(0, new ListItem(folder.Name, folder.ServerRelativeUrl));
                //<ALL> 文件夹
                ddlFolder.Items.Insert(0, new ListItem("垀衄", ""));
            });
        }

        /// <summary>
        /// 绑定图片列表
        /// </summary>
        private void BindPictureList()
        {
            // Chooses the item source from PictureLibraryFolder, turns the usable items into
            // PictureInfo objects and hands them to CreateJavascript, which replaces the stored
            // script.
            SPSecurity.CodeToRunElevated runWithElevated = new SPSecurity.CodeToRunElevated(() =>
            {
                IList<PictureInfo> list = new List<PictureInfo>();
                SPListItemCollection items = PictureLibrary.Items;

                //子文件夹
                if (!string.IsNullOrEmpty(PictureLibraryFolder))
                {
                    // The folder is resolved in the library's own web, because the stored value is
                    // a server-relative URL.
                    SPFolder plfolder = this.PictureLibrary.ParentWeb.GetFolder(PictureLibraryFolder);
                    // When the folder resolves, the query limits the items to that folder;
                    // otherwise the library's full Items collection is used.
                    if (plfolder != null)
                    {
                        SPQuery q = new SPQuery();
                        q.Folder = plfolder;
                        items = PictureLibrary.GetItems(q);
                    }
                }

                // Only items with at least one property entry become pictures.
                foreach (SPListItem item in items)
                    if (item.Properties.Count > 0)
                        list.Add(GetPictureInfo(item));

                CreateJavascript(list); //生成JS
            });

            // Errors while reading items or their properties, such as a non-numeric size in
            // GetPictureInfo, become the page message instead of failing the request.
            try { SPSecurity.RunWithElevatedPrivileges(runWithElevated); }
            catch (Exception ex)
            {
                ShowError(ex.Message); //未知错误
            }
        }

        /// <summary>
        /// 获取图片项的属性
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private PictureInfo GetPictureInfo(SPListItem item)
        {
            string url = item.Url;
            // A missing title becomes empty, and a missing description falls back to the title, so
            // an item with only a title shows it twice.
            string title = item.Properties.Contains("vti_title") ? item.Properties["vti_title"].ToString() : "";
            string description = item.Properties.Contains("vti_description") ? item.Properties["vti_description"].ToString() : title;
            // A missing stored size falls back to the configured display size; with the defaults,
            // an item with no size data is reported as 200 by 200.
            int width = item.Properties.Contains("vti_lastwidth") ? Convert.ToInt32(item.Properties["vti_lastwidth"]) : PictureWidth;
            int height = item.Properties.Contains("vti_lastheight") ? Convert.ToInt32(item.Properties["vti_lastheight"]) : PictureHeight;

            return new PictureInfo(url, title, description, width, height);
        }

        /// <summary>
        /// 遍历子文件夹
        /// </summary>
        /// <param name="thisFolder"></param>
        /// <param name="list"></param>
        /// <param name="level"></param>
        private void GetSubFolders(SPFolder thisFolder, ref IList<FolderInfo> list, int level)
        {
            SPFolderCollection subFolders = thisFolder.SubFolders;
            if (subFolders.Count > 0)
            {
                string name, value;

                foreach (SPFolder folder in subFolders)
                {
                    // Folders whose names contain an underscore, and any folder named 'forms' in
                    // any letter case, are skipped together with everything below them.
                    if (folder.Name.IndexOf("_") <= -1 && folder.Name.ToLower() != "forms")
                    {
                        // The indent grows with depth: a first-level folder gets one filler
                        // character before '|--', and its child gets two.
                        name = CreateNbsp(level) + "|--" + folder.Name;
                        value = folder.ServerRelativeUrl;
                        list.Add(new FolderInfo(name, value));

                        // Each child is added right after its parent, which gives depth-first
                        // order.
                        GetSubFolders(folder, ref list, level + 1);
                    }
                }
            }
        }

        /// <summary>
        /// 生成不换行空格
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        private string CreateNbsp(int length)
        {
            string s = string.Empty;
            // Repeats the same single character length times; zero or a negative length returns an
            // empty string.
            for (int i = 0; i < length; i++) s += "﹛";
            return s;
        }

        /// <summary>
        /// 转义JS字符串中的特殊字符
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string JsEncode(string s)
        {
            // Null or empty input returns an empty string, so missing text becomes "" in the
            // script.
            if (string.IsNullOrEmpty(s)) return string.Empty;
            return s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\u003c");
        }

        /// <summary>
        /// 创建JS
        /// </summary>
        /// <param name="list"></param>
        private void CreateJavascript(IList<PictureInfo> list)
        {
            // With a null list nothing is rebuilt, so the script stored earlier stays in view
            // state.
            if (list == null) return;

            StringBuilder sb = new StringBuilder();

            // Putting the part ID in the function name lets several albums on one page each
            // declare their own function without clashing.
            sb.Append("function showAlbum_" + this.ID + "(){");

            sb.Append("var arr=new Array();");

            //逐项添加图片信息（文本化）
            foreach (PictureInfo info in list)
                sb.Append("arr.push([\"" + JsEncode(info.URL) + "\",\"" + JsEncode(info.Title) + "\",\"" + JsEncode(info.Description) + "\"," + info.Width + "," + info.Height + "]);");

            //固化的外部配置
            sb.Append("var pbox = new photoBox();");
            sb.Append("pbox.weburl=\"" + this.WebURL + "\";");
            sb.Append("pbox.loadingurl=\"" + this.LoadingPictureUrl + "\";");
            sb.Append("pbox.firsturl=\"" + this.FirstPictureUrl + "\";");
            sb.Append("pbox.lefturl=\"" + this.LeftPictureUrl + "\";");
            sb.Append("pbox.righturl=\"" + this.RightPictureUrl + "\";");
            sb.Append("pbox.lasturl=\"" + this.LastPictureUrl + "\";");
            sb.Append("pbox.playurl=\"" + this.PlayPictureUrl + "\";");
            sb.Append("pbox.pauseurl=\"" + this.PausePictureUrl + "\";");
            sb.Append("pbox.stopurl=\"" + this.StopPictureUrl + "\";");
            sb.Append("pbox.nopicurl=\"" + this.NoPictureUrl + "\";");


            //动态配置
            if (!this.AutoPlay) sb.Append("pbox.autoplay=false;");
            // Settings are emitted only when they differ from what is left unset: autoplay only
            // when off, random only when on, and delay or size only when positive.
            if (this.Delay > 0) sb.Append("pbox.delay=" + (this.Delay * 1000) + ";");
            if (this.PictureWidth > 0) sb.Append("pbox.width=" + this.PictureWidth + ";");
            if (this.PictureHeight > 0) sb.Append("pbox.height=" + this.PictureHeight + ";");
            if (this.AllowRandom) sb.Append("pbox.allowRandom=true;");

            //外部配置JS处理过程
            sb.Append("pbox.add(arr);");
            sb.Append("pbox.init();");

            // The function is declared and then called at once, so the slideshow starts when the
            // inline script runs.
            sb.Append("}" + Environment.NewLine);
            sb.Append("showAlbum_" + this.ID + "();");

            this.JS = sb.ToString();
        }

        /// <summary>
        /// 设置资源（图片、JS、CSS）的URL
        /// </summary>
        private void SetResourceUrl()
        {
            ClientScriptManager csm = this.Page.ClientScript;
            // Resource URLs are resolved against the assembly of the Album type, using the names
            // of its embedded resources.
            Type t = typeof(Album);
            //图片资源
            this.LoadingPictureUrl = csm.GetWebResourceUrl(t, "AlbumManager.Resources.images.loading.gif");
            this.FirstPictureUrl = csm.GetWebResourceUrl(t, "AlbumManager.Resources.images.button_first.gif");
            this.LeftPictureUrl = csm.GetWebResourceUrl(t, "AlbumManager.Resources.images.button_left.gif");
            this.RightPictureUrl = csm.GetWebResourceUrl(t, "AlbumManager.Resources.images.button_right.gif");
            this.LastPictureUrl = csm.GetWebResourceUrl(t, "AlbumManager.Resources.images.button_last.gif");
            this.PlayPictureUrl = csm.GetWebResourceUrl(t, "AlbumManager.Resources.images.button_play.gif");
            this.PausePictureUrl = csm.GetWebResourceUrl(t, "AlbumManager.Resources.images.button_pause.gif");
            this.StopPictureUrl = csm.GetWebResourceUrl(t, "AlbumManager.Resources.images.button_stop.gif");
            this.NoPictureUrl = csm.GetWebResourceUrl(t, "AlbumManager.Resources.images.no.jpg");

            //JS 和 CSS
            this.JSUrl = csm.GetWebResourceUrl(t, "AlbumManager.Resources.album.js");
            // The same stylesheet is linked by Render when CustomCss is empty, and PropertyEditor
            // links to it as a reference.
            this.CSSUrl = csm.GetWebResourceUrl(t, "AlbumManager.Resources.album.css");
        }

        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="s"></param>
        private void ShowMsg(string s)
        {
            // Replaces any earlier text, so only the last message set on a request is shown.
            lblMsg.Text = "<div style=\"color:red\">" + s + "</div>";
        }

        /// <summary>
        /// 显示错误
        /// </summary>
        /// <param name="s"></param>
        private void ShowError(string s)
        {
            ShowMsg(s);
            // Setting the flag makes Album_Load and Render stop their remaining steps.
            _isError = true;
        }
        #endregion
    }
}

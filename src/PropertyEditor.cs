/*
 * Provides the editing panel for an Album web part. SyncChanges copies the album's settings into
 * the controls, filling the web list first and then the picture-library list for the selected web.
 * ApplyChanges checks that a web and a library are chosen and then writes every setting back.
 * Picking another web posts back and refills the library list, and SafeInt supplies fallbacks for
 * numeric text that doesn't parse.
 */
using System;
using System.Web.UI;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;

namespace AlbumManager
{
    public class PropertyEditor: EditorPart
    {
        private const string StartDiv = "<div style=\"padding:2px 1px;\">";
        /// <summary>
        /// Closes the wrapper opened by StartDiv and adds a dotted separator, so each setting sits
        /// between a StartDiv and an EndDiv.
        /// </summary>
        private const string EndDiv = "</div><div style='width:100%' class='UserDottedLine'></div>";

        private Literal lblMsg;

        private DropDownList ddlWeb;
        private DropDownList ddlDocument;
        private CheckBox chkAllowRandom;
        private CheckBox chkAutoPlay;
        private TextBox txtDelay;
        private TextBox txtPictureWidth;
        private TextBox txtPictureHeight;
        private TextBox txtCss;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PropertyEditor()
        {
            this.Title = "赻隅砱扽俶扢离";
        }

        /// <summary>
        /// 创建子控件
        /// </summary>
        protected override void CreateChildControls()
        {
            lblMsg = new Literal() { EnableViewState = false };
            this.Controls.Add(lblMsg);

            ddlWeb = new DropDownList() { AutoPostBack = true };
            // AutoPostBack together with this handler refills the library list for the newly
            // picked web, so the two lists can't point at different webs.
            ddlWeb.SelectedIndexChanged += (sender, args) => { BindDocumentList(); }; //每改变父站点索引时，重新绑定文档列表
            this.Controls.Add(ddlWeb);

            ddlDocument = new DropDownList();
            this.Controls.Add(ddlDocument);

            chkAllowRandom = new CheckBox() { Checked = true, Text = "岆瘁埰勍畦溫虴彆" };
            this.Controls.Add(chkAllowRandom);

            chkAutoPlay = new CheckBox() { Checked = true, Text = "岆瘁赻雄畦溫" };
            this.Controls.Add(chkAutoPlay);

            // These starting values match the Album field defaults, and SyncChanges overwrites
            // them from the album being edited.
            txtDelay = new TextBox() { Text = "3" };
            this.Controls.Add(txtDelay);

            txtPictureWidth = new TextBox() { Text = "200" };
            this.Controls.Add(txtPictureWidth);

            txtPictureHeight = new TextBox() { Text = "200" };
            this.Controls.Add(txtPictureHeight);

            txtCss = new TextBox() { TextMode = TextBoxMode.MultiLine, Rows = 6 };
            this.Controls.Add(txtCss);

            base.CreateChildControls();
        }

        /// <summary>
        /// 绑定站点列表
        /// </summary>
        private void BindWebList()
        {
            try {
                ddlWeb.Items.Clear();
                // The placeholder has an empty value, which ApplyChanges rejects, and
                // BindDocumentList treats as no web chosen.
                ddlWeb.Items.Add(new ListItem("\uF798恁寁厙桴...", ""));

                SPSite site = SPControl.GetContextSite(this.Context);
                // Every web in the site collection is listed, and the web ID becomes the stored
                // value. AllWebs opens each web, so each is disposed once read.
                foreach (SPWeb web in site.AllWebs)
                    using (web)
                        ddlWeb.Items.Add(new ListItem(web.Title, web.ID.ToString()));
            }
            catch (Exception e) {
                lblMsg.Text = e.Message;
            }
        }

        /// <summary>
        /// 绑定文档列表
        /// </summary>
        private void BindDocumentList()
        {
            // Clearing first keeps libraries of the previous web from staying in the list after a
            // change.
            ddlDocument.Items.Clear();
            ddlDocument.Items.Add(new ListItem("\uF798恁寁芞\uF6BC踱...", ""));

            string webid = ddlWeb.SelectedValue;
            // With no web chosen, only the placeholder stays in the list.
            if (string.IsNullOrEmpty(webid)) return;

            try {
                Guid id = new Guid(webid);
                SPSite site = SPControl.GetContextSite(this.Context);
                using (SPWeb web = site.OpenWeb(id)) {
                    //添加图片库
                    SPListCollection doclist = web.GetListsOfType(SPBaseType.DocumentLibrary);
                    // Only picture libraries among the web's document libraries are offered,
                    // matching the SPPictureLibrary cast in Album_Load.
                    foreach (SPList doc in doclist)
                        if (doc is SPPictureLibrary)
                            ddlDocument.Items.Add(new ListItem(doc.Title, doc.ID.ToString()));
                }
            }
            catch (Exception e) {
                lblMsg.Text = e.Message;
            }
        }

        /// <summary>
        /// 生成编辑面板的HTML代码
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(HtmlTextWriter writer)
        {
            // Makes sure the controls exist even when Render runs without an earlier call that
            // created them.
            EnsureChildControls(); //确保子控件已添加

            writer.Write("<div style=\"color:red\">");
            lblMsg.RenderControl(writer);
            writer.Write("</div>");

            writer.Write(StartDiv);
            writer.Write("恁寁芞\uF6BC踱垀婓腔厙桴<br />");
            ddlWeb.RenderControl(writer);
            writer.Write(EndDiv);

            writer.Write(StartDiv);
            writer.Write("恁寁芞\uF6BC踱<br />");
            ddlDocument.RenderControl(writer);
            writer.Write(EndDiv);

            writer.Write(StartDiv);
            chkAllowRandom.RenderControl(writer);
            writer.Write(EndDiv);

            writer.Write(StartDiv);
            chkAutoPlay.RenderControl(writer);
            writer.Write(EndDiv);

            writer.Write(StartDiv);
            writer.Write("謫遙潔路奀潔(等弇ㄩ鏃)<br />");
            txtDelay.RenderControl(writer);
            writer.Write(EndDiv);

            writer.Write(StartDiv);
            writer.Write("珆尨芞\uF6BC腔郔湮遵僅(等弇ㄩpx)<br />");
            txtPictureWidth.RenderControl(writer);
            writer.Write(EndDiv);

            writer.Write(StartDiv);
            writer.Write("珆尨芞\uF6BC腔郔湮詢僅(等弇ㄩpx)<br />");
            txtPictureHeight.RenderControl(writer);
            writer.Write(EndDiv);

            writer.Write(StartDiv);
            writer.Write("欴宒<br />");
            txtCss.RenderControl(writer);
            string cssurl = this.Page.ClientScript.GetWebResourceUrl(typeof(PropertyEditor), "AlbumManager.Resources.album.css"); 
            writer.Write("<br />峈諾寀妏蚚炵苀蘇\uF819欴宒ㄛ<a href=\"" + cssurl + "\" target=\"_blank\">蘇\uF819欴宒統蕉</a>");
            writer.Write(EndDiv);

            writer.Write("<div style=\"text-align:right\">Copyright &copy; <a href=\"http://author.example/\" target=\"_blank\">Sample Author</a></div>");
        }
        /// <summary>
        /// 将用户在编辑器面板输入的值保存到Album对象中
        /// </summary>
        /// <returns></returns>
        public override bool ApplyChanges()
        {
            Album album = this.WebPartToEdit as Album;
            // Returns false when the edited part isn't an Album, and also after either failed
            // check below; in those cases no setting is changed, because every assignment comes
            // after both checks.
            if (album == null) return false;

            EnsureChildControls();

            string webid = ddlWeb.SelectedValue;
            if (string.IsNullOrEmpty(webid)) {
                lblMsg.Text = "\uF798恁寁厙桴﹝";
                return false;
            }

            string docid = ddlDocument.SelectedValue;
            if (string.IsNullOrEmpty(docid)) {
                lblMsg.Text = "\uF798恁寁芞\uF6BC踱﹝";
                return false;
            }
            album.WebID = webid;
            album.PictureDocID = docid;
            album.AllowRandom = chkAllowRandom.Checked;
            album.AutoPlay = chkAutoPlay.Checked;
            // Unparsable delay text becomes 0, which CreateJavascript treats as no delay setting;
            // unparsable width or height text becomes 200.
            album.Delay = SafeInt(txtDelay.Text, 0);
            album.PictureWidth = SafeInt(txtPictureWidth.Text, 200);
            album.PictureHeight = SafeInt(txtPictureHeight.Text, 200);
            album.CustomCss = txtCss.Text;

            return true;
        }
        /// <summary>
        /// 将属性框绑定Album对象中的属性
        /// </summary>
        public override void SyncChanges()
        {
            Album album = this.WebPartToEdit as Album;
            if (album == null) return;

            EnsureChildControls(); //确保子控件存在

            // The web list must be filled and selected first, because BindDocumentList reads
            // ddlWeb.SelectedValue. When the stored WebID isn't found, the placeholder stays
            // selected and the library list holds only its own placeholder.
            BindWebList();
            ListItem liw = ddlWeb.Items.FindByValue(album.WebID);
            if (liw != null) liw.Selected = true;

            BindDocumentList();
            ListItem lid = ddlDocument.Items.FindByValue(album.PictureDocID);
            if (lid != null) lid.Selected = true;

            chkAllowRandom.Checked = album.AllowRandom;
            chkAutoPlay.Checked = album.AutoPlay;
            txtDelay.Text = album.Delay.ToString();
            txtPictureWidth.Text = album.PictureWidth.ToString();
            txtPictureHeight.Text = album.PictureHeight.ToString();
            txtCss.Text = album.CustomCss;
        }
        /// <summary>
        /// 字符转换为整数
        /// </summary>
        /// <param name="s"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns> 
        private int SafeInt(string s, int defaultValue)
        {
            int r;
            // Any text that int.TryParse accepts is returned unchanged, including zero or a
            // negative number; anything else, such as an empty box, yields defaultValue.
            return int.TryParse(s, out r) ? r : defaultValue;
        }
    }
}

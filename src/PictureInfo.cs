/*
 * Carries one library picture's URL, title, description and pixel size from GetPictureInfo to
 * CreateJavascript, which writes each one as an array entry in the generated script.
 */
namespace AlbumManager
{
    public class PictureInfo
    {
        private string _picTitle;
        private string _url;
        /// <summary>
        /// Holds the title when the item has no description of its own.
        /// </summary>
        private string _des;
        private int _width;
        private int _height;

        #region Properties
        /// <summary>
        /// 图片标题
        /// </summary>
        public string Title
        {
            get { return _picTitle; }
            set { _picTitle = value; }
        }

        /// <summary>
        /// 图片URL
        /// </summary>
        public string URL
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// 图片描述
        /// </summary>
        public string Description
        {
            get { return _des; }
            set { _des = value; }
        }

        /// <summary>
        /// 图片宽度（单位：像素)
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// 图片高度（单位：像素)
        /// </summary>
        public int Height
        {
            get { return _height; }
            set { _height = value; }
        } 
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="url">图片URL</param>
        /// <param name="title">标题</param>
        /// <param name="description">描述</param>
        /// <param name="width">图片宽度</param>
        /// <param name="height">图片高度</param>
        public PictureInfo(string url, string title, string description, int width, int height)
        {
            this.URL = url;
            this.Title = title;
            this.Description = description;
            this.Width = width;
            this.Height = height;
        }
    }
}

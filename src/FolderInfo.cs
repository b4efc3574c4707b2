/*
 * Pairs a dropdown label with a folder's server-relative URL; GetSubFolders builds these objects,
 * and BindFolderList binds them through the Name and Value property names.
 */
namespace AlbumManager
{
    public class FolderInfo
    {
        private string _name;
        private string _value;

        #region Properties
        /// <summary>
        /// 文件夹名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 文件夹路径
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        } 
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">文件夹名</param>
        /// <param name="value">文件夹路径</param>
        public FolderInfo(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }
    }
}

// Stand-in for the SharePoint server object model (Microsoft.SharePoint.dll), which hosts this web part
// and can't be had here. It holds one site collection in memory, built by the host's part (a test)
// through the constructors below, and has only the members that src/ calls. No permissions, no storage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Microsoft.SharePoint
{
    /// <summary>
    /// Keeps each constructed SPSite in a static table by ID so SPSite(Guid) can reopen it, and
    /// links webs, lists, folders and items to their parents at construction, so a folder's URL is
    /// built by walking up its parent chain.
    /// </summary>
    public enum SPBaseType { GenericList, DocumentLibrary }

    public class SPSite : IDisposable
    {
        private static readonly Dictionary<Guid, SPSite> Collections = new Dictionary<Guid, SPSite>();

        public SPSite(params SPWeb[] webs)
        {
            ID = Guid.NewGuid();
            AllWebs = webs.ToList();
            Collections[ID] = this;
        }

        /// <summary>Opens the site collection with that ID again (on a server, with the token of the code that runs).</summary>
        public SPSite(Guid id)
        {
            ID = id;
            AllWebs = Collections[id].AllWebs;
        }

        public Guid ID { get; private set; }
        public List<SPWeb> AllWebs { get; private set; }

        public SPWeb OpenWeb(Guid id)
        {
            SPWeb web = AllWebs.FirstOrDefault(w => w.ID == id);
            if (web == null) throw new ArgumentException("No web with ID " + id + ".");
            return web;
        }

        /// <summary>
        /// Dispose does nothing in this stub, unlike the real SPSite, which releases its unmanaged
        /// resources.
        /// </summary>
        public void Dispose() { }
    }

    public class SPWeb : IDisposable
    {
        /// <param name="url">Absolute URL of the web, e.g. http://localhost/sites/album</param>
        public SPWeb(Guid id, string title, string url, params SPList[] lists)
        {
            ID = id;
            Title = title;
            Url = url;
            foreach (SPList list in lists) list.ParentWeb = this;
            Lists = new SPListCollection(lists);
        }

        public Guid ID { get; private set; }
        public string Title { get; private set; }
        public string Url { get; private set; }
        public SPListCollection Lists { get; private set; }

        public SPListCollection GetListsOfType(SPBaseType baseType)
        {
            return new SPListCollection(Lists.Where(l => l.BaseType == baseType));
        }

        /// <summary>The folder of one of this web's picture libraries with that server-relative URL, or null.</summary>
        public SPFolder GetFolder(string serverRelativeUrl)
        {
            // A folder that is not found gives null here, and only picture libraries are searched;
            // the real GetFolder returns a folder object whose Exists is false.
            return Lists.OfType<SPPictureLibrary>().SelectMany(l => l.RootFolder.AllFolders())
                .FirstOrDefault(f => string.Equals(f.ServerRelativeUrl, serverRelativeUrl, StringComparison.OrdinalIgnoreCase));
        }

        public void Dispose() { }
    }

    public class SPListCollection : IEnumerable<SPList>
    {
        private readonly List<SPList> _lists;

        internal SPListCollection(IEnumerable<SPList> lists) { _lists = lists.ToList(); }

        public SPList this[Guid id]
        {
            get
            {
                SPList list = _lists.FirstOrDefault(l => l.ID == id);
                if (list == null) throw new ArgumentException("No list with ID " + id + ".");
                return list;
            }
        }

        public IEnumerator<SPList> GetEnumerator() { return _lists.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SPList
    {
        public SPList(Guid id, string title, SPBaseType baseType)
        {
            ID = id;
            Title = title;
            BaseType = baseType;
        }

        public Guid ID { get; private set; }
        public string Title { get; private set; }
        internal SPBaseType BaseType { get; private set; }
        public SPWeb ParentWeb { get; internal set; }
    }

    public class SPPictureLibrary : SPList
    {
        public SPPictureLibrary(Guid id, string title, SPFolder rootFolder)
            : base(id, title, SPBaseType.DocumentLibrary)
        {
            RootFolder = rootFolder;
            rootFolder.Library = this;
        }

        public SPFolder RootFolder { get; private set; }

        /// <summary>Every picture of the library, in all its folders.</summary>
        public SPListItemCollection Items
        {
            get { return new SPListItemCollection(RootFolder.AllFolders().SelectMany(f => f.Files)); }
        }

        /// <summary>The pictures directly in the query's folder.</summary>
        public SPListItemCollection GetItems(SPQuery query)
        {
            // Only the query's folder is used; the real GetItems also applies the query's CAML,
            // view fields and row limit.
            return new SPListItemCollection(query.Folder.Files);
        }
    }

    public class SPFolder
    {
        private SPFolder _parent;

        public SPFolder(string name, SPListItem[] files, params SPFolder[] subFolders)
        {
            Name = name;
            Files = files;
            foreach (SPListItem file in files) file.Folder = this;
            foreach (SPFolder folder in subFolders) folder._parent = this;
            SubFolders = new SPFolderCollection(subFolders);
        }

        public string Name { get; private set; }
        public SPFolderCollection SubFolders { get; private set; }

        public string ServerRelativeUrl
        {
            get { return new Uri(Web.Url).AbsolutePath.TrimEnd('/') + "/" + WebRelativeUrl; }
        }

        internal SPListItem[] Files { get; private set; }
        internal SPPictureLibrary Library { get; set; }

        internal string WebRelativeUrl
        {
            get { return _parent == null ? Name : _parent.WebRelativeUrl + "/" + Name; }
        }

        private SPWeb Web
        {
            get { return _parent == null ? Library.ParentWeb : _parent.Web; }
        }

        /// <summary>This folder and all beneath it, depth first.</summary>
        internal IEnumerable<SPFolder> AllFolders()
        {
            return new[] { this }.Concat(SubFolders.SelectMany(f => f.AllFolders()));
        }
    }

    public class SPFolderCollection : IEnumerable<SPFolder>
    {
        private readonly SPFolder[] _folders;

        internal SPFolderCollection(SPFolder[] folders) { _folders = folders; }

        public int Count { get { return _folders.Length; } }

        public IEnumerator<SPFolder> GetEnumerator() { return ((IEnumerable<SPFolder>)_folders).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SPListItem
    {
        private readonly string _name;

        /// <param name="properties">vti_title, vti_description, vti_lastwidth and vti_lastheight, each where known</param>
        public SPListItem(string name, Hashtable properties)
        {
            _name = name;
            Properties = properties;
        }

        /// <summary>URL relative to the web, e.g. Pictures/2009/a.jpg</summary>
        public string Url { get { return Folder.WebRelativeUrl + "/" + _name; } }
        public Hashtable Properties { get; private set; }

        internal SPFolder Folder { get; set; }
    }

    public class SPListItemCollection : IEnumerable<SPListItem>
    {
        private readonly List<SPListItem> _items;

        internal SPListItemCollection(IEnumerable<SPListItem> items) { _items = items.ToList(); }

        public IEnumerator<SPListItem> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SPQuery
    {
        public SPFolder Folder { get; set; }
    }

    public static class SPSecurity
    {
        public delegate void CodeToRunElevated();

        public static void RunWithElevatedPrivileges(CodeToRunElevated secureCode)
        {
            // The delegate runs directly under the current identity, unlike SharePoint, which runs
            // it as the application pool account.
            secureCode();
        }
    }
}

namespace Microsoft.SharePoint.WebControls
{
    public static class SPControl
    {
        /// <summary>The site collection of the request: the host puts it into context.Items[typeof(SPSite)].</summary>
        public static SPSite GetContextSite(HttpContext context)
        {
            return context.Items[typeof(SPSite)] as SPSite;
        }
    }
}

// Stand-in for SharePoint 2010 (Microsoft.SharePoint): lists, their items, and the folders and
// files that a web stores, all in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.SharePoint
{
    public class SPListCollection : IEnumerable
    {
        readonly SPWeb web;
        internal readonly List<SPList> All = new List<SPList>();

        internal SPListCollection(SPWeb web)
        {
            this.web = web;
        }

        public SPList this[Guid id]
        {
            get
            {
                SPList list = All.FirstOrDefault(l => l.ID == id);
                if (list == null) throw new ArgumentException("No list with the id " + id);
                return list;
            }
        }

        /// <summary>The list with that title, or null when there is none.</summary>
        public SPList TryGetList(string title)
        {
            return All.FirstOrDefault(l => string.Equals(l.Title, title, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator GetEnumerator()
        {
            return All.GetEnumerator();
        }

        internal SPList First(Func<SPList, bool> predicate)
        {
            return All.First(predicate);
        }

        /// <summary>Creates a list whose root folder is at the web-relative URL (made as needed).</summary>
        internal SPList Add(string title, string url, SPListTemplateType type)
        {
            var list = new SPList(web, title, web.RootFolder.EnsureFolder(url), type);
            All.Add(list);
            return list;
        }
    }

    public class SPList
    {
        internal SPList(SPWeb web, string title, SPFolder rootFolder, SPListTemplateType type)
        {
            ID = Guid.NewGuid();
            ParentWeb = web;
            Title = title;
            RootFolder = rootFolder;
            TemplateType = type;
            rootFolder.List = this;
            Fields = new SPFieldCollection();
            Fields.Add(new SPField(Fields, "Title"));
            Fields.Add(new SPField(Fields, "Comments"));
            Fields.Add(new SPField(Fields, "ContentType"));
        }

        public Guid ID { get; private set; }
        public string Title { get; set; }
        public bool Hidden { get; set; }
        /// <summary>
        /// Always the same icon in this stub, whatever the list's template; in SharePoint the image
        /// depends on the list's type.
        /// </summary>
        public string ImageUrl { get { return "/_layouts/images/itdl.png"; } }
        public SPWeb ParentWeb { get; private set; }
        public SPFolder RootFolder { get; private set; }
        public SPFieldCollection Fields { get; private set; }
        internal SPListTemplateType TemplateType { get; private set; }
        internal int LastItemId;

        /// <summary>The items of every file in the list's folders.</summary>
        public SPListItemCollection Items
        {
            get { return new SPListItemCollection(RootFolder.AllFiles().Select(f => f.Item)); }
        }

        public void Delete()
        {
            ParentWeb.Lists.All.Remove(this);
            RootFolder.Delete();
        }
    }

    public abstract class SPItem
    {
        public abstract SPFieldCollection Fields { get; }
        public abstract object this[string fieldName] { get; set; }
        public abstract void Update();
    }

    public class SPListItem : SPItem
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal SPListItem(SPList list, SPFile file)
        {
            ParentList = list;
            File = file;
            ID = ++list.LastItemId;
        }

        public int ID { get; private set; }
        public SPList ParentList { get; private set; }
        public SPFile File { get; private set; }
        public override SPFieldCollection Fields { get { return ParentList.Fields; } }
        public string Title { get { return (string)this["Title"]; } }

        /// <summary>The value of the field with that internal name or display name.</summary>
        public override object this[string fieldName]
        {
            get
            {
                object value;
                return values.TryGetValue(Fields[fieldName].InternalName, out value) ? value : null;
            }
            set { values[Fields[fieldName].InternalName] = value; }
        }

        /// <summary>
        /// Empty in this stub, since values set through the indexer are kept at once; in SharePoint
        /// they are written to the content database only when Update is called.
        /// </summary>
        public override void Update()
        {
        }
    }

    public class SPListItemCollection : IEnumerable
    {
        readonly List<SPListItem> items;

        internal SPListItemCollection(IEnumerable<SPListItem> items)
        {
            this.items = items.ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class SPFolder
    {
        internal SPFolder(SPWeb web, SPFolder parent, SPList list, string name)
        {
            ParentWeb = web;
            ParentFolder = parent;
            List = list;
            Name = name;
            Files = new SPFileCollection(this);
            SubFolders = new SPFolderCollection(this);
        }

        public string Name { get; private set; }
        public SPWeb ParentWeb { get; private set; }
        public SPFolder ParentFolder { get; private set; }
        internal SPList List { get; set; }
        /// <summary>The web-relative URL: "Pages", "_catalogs/masterpage".</summary>
        public string Url { get { return ParentFolder == null || ParentFolder.Url == "" ? Name : ParentFolder.Url + "/" + Name; } }
        public string WelcomePage { get; set; }
        public SPFileCollection Files { get; private set; }
        public SPFolderCollection SubFolders { get; private set; }

        /// <summary>
        /// Empty in this stub, so WelcomePage takes effect as soon as it is set; in SharePoint a
        /// folder's changed properties are saved only by Update.
        /// </summary>
        public void Update()
        {
        }

        public void Delete()
        {
            ParentFolder.SubFolders.All.Remove(this);
        }

        /// <summary>The folder at the URL below this one, made where it is missing.</summary>
        internal SPFolder EnsureFolder(string url)
        {
            SPFolder folder = this;
            foreach (string part in url.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                folder = folder.SubFolders.Find(part) ?? folder.SubFolders.Add(part);
            return folder;
        }

        internal IEnumerable<SPFile> AllFiles()
        {
            return Files.All.Concat(SubFolders.All.SelectMany(f => f.AllFiles()));
        }
    }

    public class SPFolderCollection : IEnumerable
    {
        readonly SPFolder parent;
        internal readonly List<SPFolder> All = new List<SPFolder>();

        internal SPFolderCollection(SPFolder parent)
        {
            this.parent = parent;
        }

        public IEnumerator GetEnumerator()
        {
            return All.GetEnumerator();
        }

        internal SPFolder Add(string name)
        {
            var folder = new SPFolder(parent.ParentWeb, parent, parent.List, name);
            All.Add(folder);
            return folder;
        }

        internal SPFolder Find(string name)
        {
            return All.FirstOrDefault(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class SPFile
    {
        internal byte[] Content;
        /// <summary>The [Personalizable] settings of the web parts on this page, by web part id.</summary>
        internal readonly Dictionary<string, Dictionary<string, object>> WebPartSettings = new Dictionary<string, Dictionary<string, object>>();

        internal SPFile(SPFolder folder, string name, byte[] content)
        {
            ParentFolder = folder;
            Name = name;
            Content = content;
            if (folder.List != null) Item = new SPListItem(folder.List, this);
        }

        public string Name { get; private set; }
        public SPFolder ParentFolder { get; private set; }
        public string Url { get { return ParentFolder.Url == "" ? Name : ParentFolder.Url + "/" + Name; } }
        public SPListItem Item { get; private set; }
        public bool InDocumentLibrary { get { return Item != null; } }

        /// <summary>The name of the icon of the file's type in /_layouts/images.</summary>
        public string IconUrl
        {
            // Builds the name straight from the extension, so a name like report.xyz gives
            // icxyz.gif whether or not such an icon exists; SharePoint instead looks the extension
            // up in its icon mapping and falls back to icgen.gif for extensions not listed there.
            get
            {
                string extension = Path.GetExtension(Name).TrimStart('.').ToLowerInvariant();
                return "ic" + (extension.Length == 0 ? "gen" : extension) + ".gif";
            }
        }

        public byte[] OpenBinary()
        {
            return (byte[])Content.Clone();
        }

        public void Delete()
        {
            ParentFolder.Files.All.Remove(this);
        }
    }

    public class SPFileCollection : IEnumerable
    {
        readonly SPFolder folder;
        internal readonly List<SPFile> All = new List<SPFile>();

        internal SPFileCollection(SPFolder folder)
        {
            this.folder = folder;
        }

        /// <summary>The file by its name in this folder, or by its web-relative URL.</summary>
        public SPFile this[string nameOrUrl]
        {
            get
            {
                SPFile file = Find(nameOrUrl);
                if (file == null) throw new ArgumentException("No file " + nameOrUrl + " in " + folder.Url);
                return file;
            }
        }

        public SPFile Add(string nameOrUrl, byte[] content, bool overwrite)
        {
            string name = Name(nameOrUrl);
            SPFile existing = Find(name);
            if (existing != null)
            {
                if (!overwrite) throw new SPException("A file with the name " + name + " already exists.");
                All.Remove(existing);
            }
            var file = new SPFile(folder, name, content);
            All.Add(file);
            return file;
        }

        public SPFile Add(string nameOrUrl, Stream content)
        {
            return Add(nameOrUrl, content, false);
        }

        public SPFile Add(string nameOrUrl, Stream content, bool overwrite)
        {
            var buffer = new MemoryStream();
            content.CopyTo(buffer);
            return Add(nameOrUrl, buffer.ToArray(), overwrite);
        }

        public IEnumerator GetEnumerator()
        {
            return All.GetEnumerator();
        }

        internal SPFile Find(string nameOrUrl)
        {
            string name = Name(nameOrUrl);
            return All.FirstOrDefault(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A URL given here must lie in this folder; its last part is the file name.</summary>
        string Name(string nameOrUrl)
        {
            int slash = nameOrUrl.LastIndexOf('/');
            if (slash >= 0 && !nameOrUrl.Substring(0, slash).Trim('/').EndsWith(folder.Url, StringComparison.OrdinalIgnoreCase))
                throw new SPException(nameOrUrl + " is not in the folder " + folder.Url);
            return nameOrUrl.Substring(slash + 1);
        }
    }
}

// Stand-in for SharePoint 2010 (Microsoft.SharePoint): the request context, the site collection and
// its webs, kept in memory for the life of the host process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Microsoft.SharePoint.Navigation;
using Microsoft.SharePoint.Utilities;

namespace Microsoft.SharePoint
{
    public class SPContext
    {
        public static SPContext Current
        {
            get { return HttpContext.Current == null ? null : HttpContext.Current.Items[typeof(SPContext)] as SPContext; }
        }

        internal SPContext(SPWeb web, SPItem item)
        {
            Web = web;
            Item = item;
        }

        public SPSite Site { get { return Web.Site; } }
        public SPWeb Web { get; private set; }
        public SPItem Item { get; private set; }
    }

    public class SPSite
    {
        /// <summary>The one site collection of the farm: a root web and one subweb.</summary>
        internal static readonly SPSite Farm = new SPSite();
        internal readonly List<SPWeb> AllWebs = new List<SPWeb>();

        SPSite()
        {
            var root = new SPWeb(this, null, "/", "Home");
            root.ContentTypes.Add(new SPContentType(new SPContentTypeId("0x01"), "Item", "List Content Types", "Create a new list item."));
            root.ContentTypes.Add(new SPContentType(new SPContentTypeId("0x0101"), "Document", "Document Content Types", "Create a new document."));
            new SPWeb(this, root, "/subsite", "Subsite");
        }

        /// <summary>The scheme, host and port that the current request came in on.</summary>
        public string Url
        {
            get
            {
                var context = HttpContext.Current;
                return context == null ? "http://127.0.0.1" : context.Request.Url.GetLeftPart(UriPartial.Authority);
            }
        }

        public SPWeb RootWeb { get { return AllWebs[0]; } }

        /// <summary>The web whose server-relative URL is the longest prefix of the given path.</summary>
        internal SPWeb FindWeb(string serverRelativePath)
        {
            return AllWebs.Where(w => w.IsRootWeb || serverRelativePath.Equals(w.ServerRelativeUrl, StringComparison.OrdinalIgnoreCase)
                    || serverRelativePath.StartsWith(w.ServerRelativeUrl + "/", StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(w => w.ServerRelativeUrl.Length).First();
        }
    }

    public class SPWeb
    {
        const string constDefaultMaster = "_catalogs/masterpage/default.master";

        internal readonly SPContentTypeCollection ContentTypes = new SPContentTypeCollection();
        internal readonly SPFieldCollection SiteColumns = new SPFieldCollection();

        internal SPWeb(SPSite site, SPWeb parent, string serverRelativeUrl, string title)
        {
            Site = site;
            ParentWeb = parent;
            ServerRelativeUrl = serverRelativeUrl;
            Title = title;
            site.AllWebs.Add(this);
            RootFolder = new SPFolder(this, null, null, "");
            Lists = new SPListCollection(this);
            Navigation = new SPNavigation(this);
            AllProperties = new Hashtable();
            Features = new SPFeatureCollection(this);
            MasterUrl = CustomMasterUrl = (IsRootWeb ? "" : serverRelativeUrl) + "/" + constDefaultMaster;

            SPList gallery = Lists.Add("Master Page Gallery", "_catalogs/masterpage", SPListTemplateType.MasterPageCatalog);
            foreach (string master in new[] { "default.master", "minimal.master" })
                gallery.RootFolder.Files.Add(master, File.ReadAllBytes(SPUtility.GetGenericSetupPath("TEMPLATE/GLOBAL/" + master)), true);
            SPList documents = Lists.Add("Shared Documents", "Shared Documents", SPListTemplateType.DocumentLibrary);
            documents.RootFolder.SubFolders.Add("Forms");
            documents.RootFolder.SubFolders.Add("Reports").Files.Add("Summary.txt", new byte[0], true).Item["Title"] = "Summary";
            RootFolder.Files.Add("default.aspx", File.ReadAllBytes(SPUtility.GetGenericSetupPath("TEMPLATE/GLOBAL/default.aspx")), true);
            RootFolder.WelcomePage = "default.aspx";
        }

        public SPSite Site { get; private set; }
        public SPWeb ParentWeb { get; private set; }
        public bool IsRootWeb { get { return ParentWeb == null; } }
        public string Title { get; set; }
        public string ServerRelativeUrl { get; private set; }
        public string Url { get { return Site.Url + (IsRootWeb ? "" : ServerRelativeUrl); } }
        public string MasterUrl { get; set; }
        public string CustomMasterUrl { get; set; }
        public string AlternateCssUrl { get; set; }
        public SPFolder RootFolder { get; private set; }
        public SPListCollection Lists { get; private set; }
        public SPNavigation Navigation { get; private set; }
        public Hashtable AllProperties { get; private set; }
        /// <summary>
        /// Nothing in this stub reads this flag; in SharePoint, changing site data during a GET
        /// request throws unless it is set to true.
        /// </summary>
        public bool AllowUnsafeUpdates { get; set; }
        public SPFeatureCollection Features { get; private set; }

        /// <summary>The content types of this web and of the webs above it.</summary>
        public SPContentTypeCollection AvailableContentTypes
        {
            get
            {
                var all = new SPContentTypeCollection();
                for (SPWeb w = this; w != null; w = w.ParentWeb)
                    foreach (SPContentType ct in w.ContentTypes)
                        if (all[ct.Id] == null) all.Add(ct);
                return all;
            }
        }

        public SPList GetCatalog(SPListTemplateType type)
        {
            return Lists.First(l => l.TemplateType == type);
        }

        /// <summary>
        /// Throws when no folder is at the URL; SharePoint's GetFolder does not throw there but
        /// returns a folder whose Exists is false.
        /// </summary>
        public SPFolder GetFolder(string url)
        {
            var folder = Resolve(url) as SPFolder;
            if (folder == null) throw new FileNotFoundException("No folder at " + url);
            return folder;
        }

        /// <summary>
        /// Throws when no file is at the URL; SharePoint's GetFile does not throw there but returns
        /// a file whose Exists is false.
        /// </summary>
        public SPFile GetFile(string url)
        {
            var file = Resolve(url) as SPFile;
            if (file == null) throw new FileNotFoundException("No file at " + url);
            return file;
        }

        /// <summary>
        /// Empty in this stub, so Title, MasterUrl, AllProperties and the other settings apply as
        /// soon as they are set; in SharePoint they are saved only when Update is called.
        /// </summary>
        public void Update()
        {
        }

        /// <summary>
        /// The file, folder or web at a URL: absolute, server-relative (any web of the site) or
        /// relative to this web; null when there is none.
        /// </summary>
        internal object Resolve(string url)
        {
            if (url == null) return null;
            url = url.Split('?', '#')[0];
            Uri absolute;
            if (Uri.TryCreate(url, UriKind.Absolute, out absolute) && absolute.Scheme.StartsWith("http"))
            {
                if (!url.StartsWith(Site.Url, StringComparison.OrdinalIgnoreCase)) return null;
                url = absolute.AbsolutePath;
            }
            SPWeb web = this;
            if (url.StartsWith("/"))
            {
                url = HttpUtility.UrlDecode(url);
                web = Site.FindWeb(url);
                url = url.Substring(web.IsRootWeb ? 1 : Math.Min(url.Length, web.ServerRelativeUrl.Length + 1));
            }
            url = url.Trim('/');
            if (url.Length == 0) return web;
            SPFolder folder = web.RootFolder;
            string[] parts = url.Split('/');
            for (int i = 0; i < parts.Length - 1 && folder != null; i++)
                folder = folder.SubFolders.Find(parts[i]);
            if (folder == null) return null;
            return (object)folder.SubFolders.Find(parts[parts.Length - 1]) ?? folder.Files.Find(parts[parts.Length - 1]);
        }
    }

    public enum SPListTemplateType
    {
        DocumentLibrary = 101,
        MasterPageCatalog = 116
    }

    public class SPException : Exception
    {
        public SPException(string message) : base(message)
        {
        }
    }
}

// Stand-in for SharePoint 2010's request pipeline: the HTTP module that finds the web and the item
// of each request and serves stored files, and the virtual path provider through which ASP.NET
// compiles the pages and masters kept in the webs, with ~masterurl/custom.master and
// ~masterurl/default.master resolved for the current web, and /<web>/_layouts/ mapped onto the
// site's _layouts folder.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;
using System.Web.UI;

namespace Microsoft.SharePoint
{
    public sealed class SPRequestModule : IHttpModule
    {
        static bool providerRegistered;

        public void Init(HttpApplication application)
        {
            if (!providerRegistered)
            {
                HostingEnvironment.RegisterVirtualPathProvider(new SPVirtualPathProvider());
                providerRegistered = true;
            }
            application.BeginRequest += BeginRequest;
            application.PreRequestHandlerExecute += PreRequestHandlerExecute;
        }

        public void Dispose()
        {
        }

        static void BeginRequest(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            string path = context.Request.Path;
            SPWeb web = SPSite.Farm.FindWeb(path);
            object target = web.Resolve(path);
            var file = target as SPFile;
            SPItem item = file != null ? file.Item : null;
            int id;
            if (context.Request.QueryString["List"] != null && int.TryParse(context.Request.QueryString["ID"], out id))
                foreach (SPListItem listItem in web.Lists[new Guid(context.Request.QueryString["List"])].Items)
                    if (listItem.ID == id) item = listItem;
            context.Items[typeof(SPContext)] = new SPContext(web, item);

            if (target is SPWeb)
                context.Response.Redirect(web.Url + "/" + web.RootFolder.WelcomePage);
            else if (file != null && !Compiled(file.Name))
            {
                // Only .png and .css get their own content type, and any other stored file goes
                // out as application/octet-stream, unlike SharePoint, which sends each file's MIME
                // type.
                context.Response.ContentType = file.Name.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png"
                    : file.Name.EndsWith(".css", StringComparison.OrdinalIgnoreCase) ? "text/css" : "application/octet-stream";
                context.Response.BinaryWrite(file.Content);
                ((HttpApplication)sender).CompleteRequest();
            }
        }

        /// <summary>A stored page that names its master as ~masterurl/... renders through the web's master.</summary>
        static void PreRequestHandlerExecute(object sender, EventArgs e)
        {
            var page = ((HttpApplication)sender).Context.Handler as Page;
            if (page != null)
                page.PreInit += (s, args) => page.MasterPageFile = SPVirtualPathProvider.MasterUrl(page.MasterPageFile) ?? page.MasterPageFile;
        }

        internal static bool Compiled(string name)
        {
            return name.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".master", StringComparison.OrdinalIgnoreCase);
        }
    }

    public sealed class SPVirtualPathProvider : VirtualPathProvider
    {
        /// <summary>SharePoint's own page parser accepts these attributes; ASP.NET's does not.</summary>
        static readonly Regex metaAttributes = new Regex(@"\s+meta:\w+=""[^""]*""");
        /// <summary>Mono has no line numbers for a file that is not on disk: no #line pragmas for it.</summary>
        static readonly Regex mainDirective = new Regex(@"<%@\s*(Page|Master|Control)\b", RegexOptions.IgnoreCase);

        /// <summary>The current web's master for a ~masterurl/ token, else null.</summary>
        internal static string MasterUrl(string virtualPath)
        {
            int token = virtualPath == null ? -1 : virtualPath.IndexOf("~masterurl/", StringComparison.OrdinalIgnoreCase);
            if (token < 0 || SPContext.Current == null) return null;
            SPWeb web = SPContext.Current.Web;
            // Only ~masterurl/ tokens are resolved; unlike SharePoint, ~site/ and ~sitecollection/
            // in a master path are left as they are.
            return virtualPath.Substring(token).Equals("~masterurl/custom.master", StringComparison.OrdinalIgnoreCase) ? web.CustomMasterUrl : web.MasterUrl;
        }

        /// <summary>For /&lt;web&gt;/_layouts/... of a subweb, the site's /_layouts/...; else null.</summary>
        static string Layouts(string virtualPath)
        {
            string path = VirtualPathUtility.ToAbsolute(virtualPath);
            SPWeb web = SPSite.Farm.FindWeb(path);
            string webRelative = path.Substring(web.IsRootWeb ? 0 : web.ServerRelativeUrl.Length);
            return !web.IsRootWeb && webRelative.StartsWith("/_layouts/", StringComparison.OrdinalIgnoreCase) ? webRelative : null;
        }

        static SPFile Find(string virtualPath)
        {
            string url = MasterUrl(virtualPath) ?? VirtualPathUtility.ToAbsolute(virtualPath);
            var file = SPSite.Farm.RootWeb.Resolve(url) as SPFile;
            return file != null && SPRequestModule.Compiled(file.Name) ? file : null;
        }

        public override bool FileExists(string virtualPath)
        {
            return Find(virtualPath) != null || Previous.FileExists(Layouts(virtualPath) ?? virtualPath);
        }

        public override VirtualFile GetFile(string virtualPath)
        {
            SPFile file = Find(virtualPath);
            // Every stored page or master is compiled like a file on disk, unlike SharePoint,
            // which by default parses customized pages from the content database in safe mode,
            // where inline server code is rejected.
            if (file != null) return new StoredFile(virtualPath, file.Content);
            string layouts = Layouts(virtualPath);
            if (layouts == null) return Previous.GetFile(virtualPath);
            var content = new MemoryStream();
            using (Stream physical = Previous.GetFile(layouts).Open()) physical.CopyTo(content);
            return new StoredFile(virtualPath, content.ToArray());
        }

        public override CacheDependency GetCacheDependency(string virtualPath, IEnumerable virtualPathDependencies, DateTime utcStart)
        {
            return Find(virtualPath) != null || Layouts(virtualPath) != null ? null : Previous.GetCacheDependency(virtualPath, virtualPathDependencies, utcStart);
        }

        sealed class StoredFile : VirtualFile
        {
            readonly byte[] content;

            public StoredFile(string virtualPath, byte[] content) : base(virtualPath)
            {
                this.content = content;
            }

            public override Stream Open()
            {
                string text = metaAttributes.Replace(Encoding.UTF8.GetString(content), "");
                return new MemoryStream(Encoding.UTF8.GetBytes(mainDirective.Replace(text, "$0 LinePragmas=\"false\"", 1)));
            }
        }
    }
}

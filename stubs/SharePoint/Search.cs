// Stand-in for SharePoint 2010 Search's results web part: it lists, as links, the stored items of
// the site whose title contains the query k and whose URL lies under the scope URL u.
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace Microsoft.SharePoint.Search.Internal.WebControls
{
    public class CoreResultsWebPart : WebPart
    {
        string results;

        protected override void CreateChildControls()
        {
            string query = Page.Request.QueryString["k"];
            if (string.IsNullOrEmpty(query)) return;
            string scope = (Page.Request.QueryString["u"] ?? SPContext.Current.Site.Url).TrimEnd('/');
            var hits = SPSite.Farm.AllWebs.SelectMany(w => w.Lists.All).SelectMany(l => l.Items.Cast<SPListItem>())
                .Select(i => new { i.Title, Url = i.ParentList.ParentWeb.Url + "/" + i.File.Url })
                .Where(h => h.Title != null && h.Title.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0
                    && h.Url.StartsWith(scope + "/", StringComparison.OrdinalIgnoreCase));
            var html = new StringBuilder("<ul class=\"srch-results\">");
            foreach (var hit in hits)
                html.AppendFormat("<li><a href=\"{0}\">{1}</a></li>", HttpUtility.HtmlAttributeEncode(hit.Url), HttpUtility.HtmlEncode(hit.Title));
            html.Append("</ul>");
            results = hits.Any() ? html.ToString() : "<p class=\"srch-noresults\">No results matching your search were found.</p>";
        }

        /// <summary>Mono's WebPart can't render its frame (its Direction is not implemented): the results alone.</summary>
        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();
            writer.Write(results);
        }
    }
}

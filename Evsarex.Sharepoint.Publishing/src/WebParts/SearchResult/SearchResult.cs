/*
 * Web part that behaves as the core search results web part. Its override only calls the base, and
 * the part is hidden from the toolbox.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint.Search.Internal.WebControls;

namespace Evsarex.Sharepoint.Publishing.WebParts.SearchResult
{
    [ToolboxItem(false)]
    public class SearchResult : CoreResultsWebPart
    {
        protected override void CreateChildControls()
        {
            
            base.CreateChildControls();
        }
    }
}

using System.Web;
using System.Web.UI;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

namespace Evsarex.Sharepoint.Publishing.Fields
{
        /// <summary>
        /// Shows the associated content type of the item by its name, the second part of the
        /// group / name / id value.
        /// </summary>
        internal class ContentTypeIDControl : BaseFieldControl
        {
                protected override void Render(HtmlTextWriter writer)
                {
                        SPFieldMultiColumnValue contentValue = ItemFieldValue as SPFieldMultiColumnValue;
                        if (contentValue != null)
                        {
                                writer.Write(HttpUtility.HtmlEncode(contentValue[1]));
                        }
                }
        }
}

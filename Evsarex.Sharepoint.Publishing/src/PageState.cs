/*
 * Keeps the base page-state command handlers but replaces entries 0 and 2 with KeepEditingSave and
 * SaveHandler instances bound to this control.
 */
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

namespace Evsarex.Sharepoint.Publishing
{
    public class PageState : SPPageStateControl
    {
        protected override void PopulateCommandHandlers()
        {
            base.PopulateCommandHandlers();

            //set rightHandler;
            commandHandlers[0] = new KeepEditingSave(this);

            commandHandlers[2] = new SaveHandler(this);
        }
    }
}

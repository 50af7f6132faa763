/*
 * Ribbon command handler that ties the client command PageStateGroupSaveAndStop to a server
 * postback. The command is enabled when the client isSaveAndStopEditEnabled check passes.
 */
using System.Linq;
using System.Text;
using Microsoft.SharePoint.WebControls;

namespace Evsarex.Sharepoint.Publishing
{
     public class SaveHandler : SPRibbonCommandHandler
    {
       public SaveHandler(SPPageStateControl psc)
            : base( psc)
        {
           
        }
        public override string IsEnabledHandler
        {
            get
            {
                return "SP.Ribbon.PageState.Handlers.isSaveAndStopEditEnabled();";
            }
        }
        public override string ClientSideCommandId
        {
            get
            {
                return "PageStateGroupSaveAndStop";
            }
        }

        public string ForceSaveCommand
        {
            
            get
            {
                // Postback reference to this handler with the argument forceSave.
                return Page.ClientScript.GetPostBackEventReference(this, "forceSave");
            }
        }
        public override string HandlerCommand
        {
            get
            {
                StringBuilder bldr = new StringBuilder();
                // The client flag is set ahead of the default postback script, so both run in that
                // order within one command string.
                bldr.Append("SP.Ribbon.PageState.PageStateHandler.ignoreNextUnload = true;");
                bldr.Append(base.DefaultPostbackHandlerCommand);
                return bldr.ToString();
            }
        }

      
    }
}

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.Utilities;

namespace Evsarex.Sharepoint.Publishing
{
    /// <summary>
    /// Cutom page for change the welomce page of site
    /// </summary>
    public class ChangeWelcomePage : LayoutsPageBase
    {
        protected Literal litChangeWelcomePage;
        protected Literal litChangeWelcomePage1;
        protected Literal litWelcome;
        protected Literal litWelcomeDescription;
        protected Literal litwelkom;
        protected TextBox tbxWelcomePageUrl;
        protected Literal Literal1;
        protected HtmlInputButton iptBrowse;
        protected Button btnOk;
        protected Button btnCancel;

        /// <summary>
        /// Get url of welcome page of web and place it in the text box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                SPWeb web = SPContext.Current.Web;
                SPFolder rootFolder = web.RootFolder;
                tbxWelcomePageUrl.Text = rootFolder.WelcomePage;
            }
        }

        /// <summary>
        /// Set the url from the text box as welcome page of the web
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SetWelcomePage(object sender, EventArgs e)
        {
            SPWeb web = SPContext.Current.Web;
            SPFolder rootFolder = web.RootFolder;
            rootFolder.WelcomePage = tbxWelcomePageUrl.Text;
            rootFolder.Update();
        }

        protected void DoCancel(object sender, System.EventArgs e)
        {
            SPUtility.Redirect(String.Empty, SPRedirectFlags.CheckUrl, this.Context);
        }   
    }
}

/*
 * Lets a user pick the master page and alternate CSS for the current SharePoint web. Page_Load
 * fills a drop-down with the file names from the web's master page gallery and preselects the one
 * that matches CustomMasterUrl. SaveSettings builds a server-relative master page URL from the
 * chosen file name, or copies the parent web's values, and then saves them with Update. The
 * inherit-from-parent options are turned off on a root web, because a root web has no ParentWeb
 * for SaveSettings to copy from.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;

namespace Evsarex.Sharepoint.Publishing
{
    public class ChangeMasterPage : LayoutsPageBase
    {
        /// <summary>
        /// Added after a web's server-relative URL to form the gallery path that SaveSettings puts
        /// in front of a master page file name.
        /// </summary>
        const string constMasterPageCatalogPath = "/_catalogs/Masterpage/";
        const string constServerRelativeRootWeb = "/";

        protected Literal litChangeMasterPage;
        protected Literal litChangeMasterPage1;
        protected Literal litSiteMasterPage;
        protected Literal litSiteMasterPageDescription;
        protected RadioButton rdbInheritMaster;
        protected RadioButton rdbSelectMaster;
        protected DropDownList ddlMasterPages;
        protected Literal litAlternateCSSuRL;
        protected Literal litAlternateCSSuRLDescription;
        protected RadioButton rdbAltParentCss;
        protected RadioButton rdbMSfDefaultCss;
        protected RadioButton rdbSelectCss;
        protected TextBox tbxCssUrl;
        protected System.Web.UI.HtmlControls.HtmlInputButton iptBrowse;
        protected Button btnok;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            SPWeb w = SPContext.Current.Web;

            // Both branches default to an explicit master page and to an empty alternate CSS URL;
            // only whether the parent-based options are enabled differs.
            if (w.IsRootWeb)
            {
                rdbInheritMaster.Enabled = false;

                rdbAltParentCss.Enabled = false;

                rdbSelectMaster.Checked = true;

                rdbMSfDefaultCss.Checked = true;
            }
            else
            {
                rdbInheritMaster.Enabled = true;

                rdbAltParentCss.Enabled = true;

                rdbSelectMaster.Checked = true;

                rdbMSfDefaultCss.Checked = true;
            }

            // The gallery is read only on the first request, so a postback does not add the items
            // a second time.
            if (!IsPostBack)
            {
                SPList publishWebMasterPageCatalog = w.GetCatalog(SPListTemplateType.MasterPageCatalog);

                string serverRelativeUrl = string.Empty;

                // A root web's ServerRelativeUrl is "/", so it is replaced by an empty prefix to
                // keep a double slash out of the comparison below.
                if (w.ServerRelativeUrl != constServerRelativeRootWeb)
                    serverRelativeUrl = w.ServerRelativeUrl;

                foreach (SPListItem master in publishWebMasterPageCatalog.Items)
                {
                    ddlMasterPages.Items.Add(new ListItem(master.File.Name, master.File.Name));

                    // The match ignores case. In a web at /sub, a file whose Url is
                    // _catalogs/masterpage/x.master is compared as
                    // /SUB/_CATALOGS/MASTERPAGE/X.MASTER.
                    if (w.CustomMasterUrl.ToUpper() == (serverRelativeUrl + "/" + master.File.Url).ToUpper())
                        ddlMasterPages.SelectedIndex = ddlMasterPages.Items.Count - 1;

                }
            }
        }


        protected void SaveSettings(object sender, EventArgs e)
        {
            SPWeb w = SPContext.Current.Web;

            string sitemasterpageCatalogUrl = w.ServerRelativeUrl + constMasterPageCatalogPath;

            string defaultMasterUrl = string.Empty;

            // A subweb at /sub gives /sub/_catalogs/Masterpage/. The root web uses the bare
            // gallery path, which avoids //_catalogs/.
            if (w.ServerRelativeUrl != constServerRelativeRootWeb)
            {
                defaultMasterUrl = sitemasterpageCatalogUrl;

            }
            else
            {
                defaultMasterUrl = constMasterPageCatalogPath;

            }

            if (rdbSelectMaster.Checked)
            {
                w.CustomMasterUrl = defaultMasterUrl + ddlMasterPages.SelectedValue;


            }

            if (rdbInheritMaster.Checked)
            {
                w.CustomMasterUrl = w.ParentWeb.CustomMasterUrl;

            }

            if (rdbMSfDefaultCss.Checked)
            {
                w.AlternateCssUrl = string.Empty;
            }

            if (rdbSelectCss.Checked)
            {
                w.AlternateCssUrl = tbxCssUrl.Text;
            }

            if (rdbAltParentCss.Checked)
            {
                w.AlternateCssUrl = w.ParentWeb.AlternateCssUrl;
            }
            // The property assignments above are only saved to the web by this call.
            w.Update();
        }

        protected void DoCancel(object sender, EventArgs e)
        {
            SPUtility.Redirect(string.Empty, SPRedirectFlags.Static, this.Context);
        }
    }
}

/*
 * Provides a layouts page that creates a new page in a library of the current web. On first load,
 * Page_Load fills the picker with the items of a page layout library, whose title comes from a
 * global resource, and adds a fixed basic layout entry at the end. CreateNewPage then copies
 * either the chosen layout file or a basic template from the setup folder into the target library.
 * It fills the new item's content type, title and comments columns and redirects to the page. Both
 * handlers read the ContentTypeId query string, and CreateNewPage also reads List.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Utilities;

namespace Evsarex.Sharepoint.Publishing
{
    public class CreatePage : LayoutsPageBase
    {
        /// <summary>
        /// Cleared in Page_Load when no layouts can be offered. The field starts as true on each
        /// request, so it only steers the error message during the first load.
        /// </summary>
        private bool isPageLayout = true;

        private const string constResource = "FenbeVo";
        private const string constCoreResource = "wss";
        private const string constBaseContentTypeId = "0x010100f2a9c1c92ef041a086f2feeaa284ff80";
        private const string constBasePageLayout = "Basic Page Layout";
        private const string constErrorMsg = @"(No custom layout page found. Default system layout pages loaded.)";
        private const string constBasicPagePath = @"TEMPLATE\1033\STS\DOCTEMP\BLANKPGS\bpstd.aspx";
        private const string constLayoutLibraryName = "pageLayoutTitle";
        private const string constDeafaultLibraryName = "Pages";
        /// <summary>
        /// Query-string key read by both handlers. Its value must parse as a content type ID, and
        /// the parent of that ID is what layouts are matched against.
        /// </summary>
        private const string constContentTypeId = "ContentTypeId";
        private const string constAssociatedContentType = "acType";
        private const string constList = "List";
        private const string constContentType = "ContentType";
        private const string constTitle = "lstsetng_name_title";
        private const string constComments = "versions_CommentsCol";
        private const string constAspxExtention = ".aspx";

        protected Literal litCreatePage;
        protected Literal litCreatePage1;
        protected Literal litPageTitleandDescription;
        protected Literal litEnterPageDetails;
        protected Literal litTitle;
        protected TextBox tbxTitle;
        protected Literal litDescription;
        protected TextBox tbxDescription;
        protected Literal litURLName;
        protected Literal litPages;
        protected TextBox tbxPageUrlName;
        protected Literal litAlertMsg;
        protected Literal litAlertMsg1;
        protected Literal litAlertMsg2;
        protected Literal litPageLayout;
        protected Literal litSelectPageLayout;
        protected Literal litCreatePageDescription;
        protected Label lblMessage;
        protected ListBox lstbxPageTemplatePicker;
        protected Button btnCreatePage;
        protected Button btnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                SPWeb web = SPContext.Current.Web;
                SPList layoutLibrary = web.Lists.TryGetList(Localization.GetValue(constResource, constLayoutLibraryName));

                if (layoutLibrary == null)
                {
                    // With no layout library, the picker holds only the basic entry.
                    lstbxPageTemplatePicker.Items.Add(new ListItem(constBasePageLayout));
                    isPageLayout = false;
                    lblMessage.Text = constErrorMsg;
                }
                else
                {
                    string listframeContentTypeID = Request.QueryString[constContentTypeId];
                    SPContentTypeId listframeTypeId = new SPContentTypeId(listframeContentTypeID);
                    SPListItemCollection items = layoutLibrary.Items;

                    // Layout items are listed only when the web offers the content type with this
                    // base ID. Otherwise only the basic entry is added below.
                    if (web.AvailableContentTypes[new SPContentTypeId(constBaseContentTypeId)] != null)
                    {
                        int i = 0;
                        foreach (SPListItem item in items)
                        {
                            // The AssociatedContentType value is read by position. Index 1 is
                            // shown in brackets before the item title, and index 2 is compared
                            // with the parent of the query-string ID. Each entry's value is the
                            // layout file URL, which CreateNewPage opens later.
                            SPFieldMultiColumnValue contentValue = (SPFieldMultiColumnValue)item["AssociatedContentType"];
                            lstbxPageTemplatePicker.Items.Add(new ListItem("[" + contentValue[1] + "] " + item.Title, item.File.Url));
                            // Only the first matching layout is preselected.
                            if (contentValue[2] == listframeTypeId.Parent.ToString() && lstbxPageTemplatePicker.SelectedIndex == -1)
                            {
                                lstbxPageTemplatePicker.SelectedIndex = i;
                            }
                            i++;
                        }
                        // An empty layout library gets the same error message as a missing one.
                        if (i == 0)
                        {
                            isPageLayout = false;
                        }
                    }
                    else
                    {
                        isPageLayout = false;
                    }

                    if (!isPageLayout)
                    {
                        lblMessage.Text = constErrorMsg;
                    }
                    // The basic entry always ends up last, so with three layouts it sits at index
                    // 3.
                    lstbxPageTemplatePicker.Items.Add(new ListItem(constBasePageLayout));
                }
            }
        }

        protected void CreateNewPage(object sender, EventArgs e)
        {
            SPWeb web = SPContext.Current.Web;
            SPFolder pagesFolder;
            SPListItem startPage;
            // The name is checked with .aspx added, the same form that is used for the new file
            // and for the redirect.
            if (!SPUrlUtility.IsLegalFileName(tbxPageUrlName.Text + constAspxExtention))
            {
                throw new SPException("The page URL name contains characters that are not allowed in a file name.");
            }
            String listID = Request.QueryString[constList];
            if (String.IsNullOrEmpty(listID))
            {
                pagesFolder = web.GetFolder(constDeafaultLibraryName);
            }
            else
            {
                // A List value must parse as a Guid of a list in this web. Without it, the folder
                // named Pages is used.
                pagesFolder = web.Lists[new Guid(listID)].RootFolder;
            }

            string strContentTypeId = Request.QueryString[constContentTypeId];
            SPContentTypeId cTypeId = new SPContentTypeId(strContentTypeId);

            // A ListItem built from text alone takes that text as its value, so this test matches
            // the basic entry added in Page_Load.
            if (lstbxPageTemplatePicker.SelectedValue != constBasePageLayout)
            {
                SPFile documentPageLayout = web.GetFile(lstbxPageTemplatePicker.SelectedValue);
                // Copies the layout's bytes and overwrites any file of the same name. It then
                // fetches the file by its full URL to reach its list item.
                pagesFolder.Files.Add(tbxPageUrlName.Text + constAspxExtention, documentPageLayout.OpenBinary(), true);

                SPFile Sitefile = pagesFolder.Files[pagesFolder.Url + "/" + tbxPageUrlName.Text + constAspxExtention];
                startPage = Sitefile.Item;
                // The column gets the name of the parent of the query-string content type.
                startPage[constContentType] = web.AvailableContentTypes[cTypeId.Parent].Name;
            }
            else
            {
                string path = SPUtility.GetGenericSetupPath(constBasicPagePath);

                SPFile Sitefile;
                using (FileStream fs = new FileStream(path, FileMode.Open))
                {
                    Sitefile = pagesFolder.Files.Add(pagesFolder.Url + "/" + tbxPageUrlName.Text + constAspxExtention, fs);
                }

                startPage = Sitefile.Item;
                startPage[constContentType] = constBasePageLayout;
            }

            startPage[Localization.GetValue(constCoreResource, constTitle)] = tbxTitle.Text;
            startPage[Localization.GetValue(constCoreResource, constComments)] = tbxDescription.Text;
            web.AllowUnsafeUpdates = true;
            startPage.Update();
            web.AllowUnsafeUpdates = false;
            // For a name of news in the Pages folder, this goes to the web URL followed by
            // /Pages/news.aspx.
            Response.Redirect(web.Url + "/" + pagesFolder.Url + "/" + tbxPageUrlName.Text + constAspxExtention);
        }

        protected void DoCancel(object sender, EventArgs e)
        {
            SPUtility.Redirect(String.Empty, SPRedirectFlags.CheckUrl, this.Context);
        }
    }

    public class Localization
    {
        /// <summary>
        /// Returns the text form of a global resource entry, where resourceName names the resource
        /// file and key names the entry.
        /// </summary>
        public static string GetValue(string resourceName, string key)
        {
            return HttpContext.GetGlobalResourceObject(resourceName, key).ToString();
        }
    }
}

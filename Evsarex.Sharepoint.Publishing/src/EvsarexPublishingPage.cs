/*
 * Turns a web part page into a page that is edited from the ribbon. OnLoad adds a page state
 * control, makes the read, wiki page and publish tabs available and trims the web part page tab.
 * When the posted event target matches either of two save control IDs, OnLoad attaches Save to
 * LoadComplete, so Save runs after the controls have loaded their posted values. Save copies each
 * edit field control's value into the current item and then redirects, and one of the two targets
 * keeps edit mode. KeepEditingSave is a ribbon handler for the client save command and posts back
 * by default.
 */
using System;
using Microsoft.SharePoint.WebPartPages;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.Web.CommandUI;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Utilities;
using System.Web;

namespace Evsarex.Sharepoint.Publishing
{
    /// <summary>
    /// Class for create page with master page
    /// </summary>
    public class EvsarexPublishingPage : WebPartPage
    {
        private const string constDesign = "Design";
        private const string constPlaceHolderMain = "PlaceHolderMain";
        private const string constBtnText = "Save";
        private const string constTargetCtrl = "TargetControl";
        private const string constEventTarget = "__EVENTTARGET";
        private const string constSave = "ctl04";
        private const string constKeepEditSave = "ctl02";
        private const string constStop = "stop";
        private const string constFieldControlType = "ASP._controltemplates_evsarex_sharepoint_publishing_editfieldcontrol_ascx";
        private const string constRibbonReadTab = "Ribbon.Read";
        private const string constRibbonWikiTab = "Ribbon.WikiPageTab";
        private const string constRibbonPublishTab = "Ribbon.PublishTab";
        private const string constRibbonWebpartPage = "Ribbon.WebPartPage";
        private const string constKeepEditQueryString = "?ControlMode=Edit&DisplayMode=Design";
        /// <summary>
        /// Load the ribbon and call save event
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // GetCurrent gives null when the page has no ribbon. In that case the tabs are left
            // alone, but the save check below still runs.
            SPRibbon ribbon = SPRibbon.GetCurrent(this.Page);
            if (ribbon != null)
            {
                this.Page.Controls.Add(new PageState());

                ribbon.CommandUIVisible = true;

                ribbon.MakeTabAvailable(constRibbonReadTab);
                ribbon.MakeTabAvailable(constRibbonWikiTab);
                ribbon.MakeTabAvailable(constRibbonPublishTab);
                ribbon.TrimById(constRibbonWebpartPage);

            }
            // Both targets hook the same Save method and differ only in the redirect that Save
            // builds.
            if (System.Web.HttpContext.Current.Request.Form[constEventTarget] == constSave)
            {
                LoadComplete += new System.EventHandler(Save);
            }
            else if (System.Web.HttpContext.Current.Request.Form[constEventTarget] == constKeepEditSave)
            {
                LoadComplete += new System.EventHandler(Save);
            }
        }
        /// <summary>
        /// For save the data in the ContentPlaceHolderMain control type of
        /// EditFieldControl
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save(object sender, EventArgs e)
        {
            
            WebPartManager manager = WebPartManager.GetCurrentWebPartManager(this.Page);
            if (manager.DisplayMode == WebPartManager.DesignDisplayMode)
            {
                // Only direct children of the main placeholder are checked, so edit field controls
                // nested inside other controls are skipped.
                ContentPlaceHolder mainContentPlaceHolder = (ContentPlaceHolder)Master.FindControl(constPlaceHolderMain);
                SPContext.Current.Web.AllowUnsafeUpdates = true;
                foreach (Control control in mainContentPlaceHolder.Controls)
                {
                    // Controls are matched by the full type name of the compiled user control, and
                    // only those names reach the cast below.
                    if (control.GetType().ToString() == constFieldControlType)
                    {
                        try
                        {
                            Evsarex.Sharepoint.Publishing.Controls.EditFieldControl fieldControl = (Evsarex.Sharepoint.Publishing.Controls.EditFieldControl)control;
                            SPItem item = SPContext.Current.Item; 
                            // The item is written and updated once for each matched control.
                            item[fieldControl.FieldName] = fieldControl.BaseControl.Value;
                            item.Update();
                        }
                        catch
                        {
                            throw;
                        }
                    }
                }
                SPContext.Current.Web.AllowUnsafeUpdates = false;
            }
            
            // AbsolutePath drops any query string. For /Pages/news.aspx, the keep-edit target
            // gives /Pages/news.aspx?ControlMode=Edit&DisplayMode=Design, and the other target
            // gives the bare path.
            string redirectUrl = System.Web.HttpContext.Current.Request.Url.AbsolutePath;
            SPRedirectFlags redirectFlags = SPRedirectFlags.Trusted;
            if (System.Web.HttpContext.Current.Request.Form[constEventTarget] == constKeepEditSave)
            {
                redirectUrl += constKeepEditQueryString;
            }
            // The redirect also runs when the page was not in design mode and nothing was written.
            SPUtility.Redirect(redirectUrl, redirectFlags, System.Web.HttpContext.Current);
        }
    }

    /// <summary>
    /// Ties the client command PageStateGroupSave to a server postback, and the client
    /// isSaveEnabled check decides whether the command is enabled.
    /// </summary>
    public class KeepEditingSave : SPRibbonCommandHandler
    {
        public KeepEditingSave(SPPageStateControl psc)
            : base(psc)
        {
        }

        public override string ClientSideCommandId
        {
            get
            {
                return "PageStateGroupSave";
            }
        }
        public override string HandlerCommand
        {
            get
            {
                return base.DefaultPostbackHandlerCommand;
            }
        }

        public override string IsEnabledHandler
        {
            get
            {
                return "SP.Ribbon.PageState.Handlers.isSaveEnabled();";
            }
        }
    }
}

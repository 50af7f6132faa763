/*
 * Editor part for SearchBox. It offers a result-page URL, a scope drop-down, a list picker and an
 * image URL, with labels taken from the FenbeVo global resources. Choosing the third scope posts
 * back and fills the list picker with the current web's lists. ApplyChanges writes the controls
 * into the SearchBox being edited, and SyncChanges reads its values back, replaying the scope
 * selection so that the list picker can be refilled before its value is restored.
 */
namespace Evsarex.Sharepoint.Publishing.WebParts.SearchBox
{
    using System;
    using System.Xml.Serialization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.WebControls;
    using Microsoft.SharePoint.Utilities;
    using Microsoft.SharePoint.WebPartPages;

    class SearchBoxEditorPart : EditorPart
    {
        DropDownList ddlChooseItem;
        DropDownList ddlScopes;
        Label lblScopes;
        Label lblChooseItem;
        Label lblSetUrl;
        Label lblImageUrl;
        TextBox tbxSetUrl;
        TextBox tbxImageUrl;
        protected override void CreateChildControls()
        {

            tbxSetUrl = new TextBox();

            lblSetUrl = new Label();

            lblSetUrl.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("FenbeVo","searchResultUrl");

            lblChooseItem = new Label();

            lblChooseItem.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("FenbeVo","selectItem");

            lblScopes = new Label();

            lblScopes.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("FenbeVo", "selectScope");

            ddlScopes = new DropDownList();

            ddlScopes.Width = 130;

            ddlScopes.Height = 22;

            // The first two scopes carry the site collection URL and the current web URL as their
            // values.
            ddlScopes.Items.Add(new ListItem((string)System.Web.HttpContext.GetGlobalResourceObject("FenbeVo","curSiteCollection"), SPContext.Current.Site.Url));

            ddlScopes.Items.Add(new ListItem((string)System.Web.HttpContext.GetGlobalResourceObject("FenbeVo","curSites"), SPContext.Current.Web.Url));

            // No value is given, so this item's value equals its resource text, and that text is
            // what Scope stores for the list scope.
            ddlScopes.Items.Add(new ListItem((string)System.Web.HttpContext.GetGlobalResourceObject("FenbeVo","listLibrary")));

            // Posting back on change lets the server-side handler fill the list picker as soon as
            // the third scope is chosen.
            ddlScopes.AutoPostBack = true;

            ddlScopes.SelectedIndexChanged += new EventHandler(DdlScopes_SelectedIndexChanged);

            ddlChooseItem = new DropDownList();

            ddlChooseItem.Width = 130;

            ddlChooseItem.Height = 22;

            // Stays disabled until the third scope is selected.
            ddlChooseItem.Enabled = false;

            lblImageUrl = new Label();

            lblImageUrl.Text = (string)System.Web.HttpContext.GetGlobalResourceObject("FenbeVo","setImageUrl");

            tbxImageUrl = new TextBox();

            Controls.Add(lblSetUrl);

            Controls.Add(tbxSetUrl);

            Controls.Add(lblScopes);

            Controls.Add(ddlScopes);

            Controls.Add(lblChooseItem);

            Controls.Add(ddlChooseItem);

            Controls.Add(lblImageUrl);

            Controls.Add(tbxImageUrl);
        }

        private void DdlScopes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlScopes.SelectedIndex == 2)
            {
                SPWeb w = SPContext.Current.Web;

                lblChooseItem.Enabled = true;

                ddlChooseItem.Enabled = true;

                // Cleared before filling, so repeated selections do not duplicate the lists.
                ddlChooseItem.Items.Clear();

                SPListCollection lists = w.Lists;

                foreach (SPList libr in lists)
                {
                    // The value joins the web URL and the root folder: a list whose root folder is
                    // "Shared Documents" in web W gives "W/Shared Documents".
                    ddlChooseItem.Items.Add(new ListItem(libr.Title, libr.ParentWeb.Url + "/" + libr.RootFolder.Url));
                }
            }
            else if (ddlScopes.SelectedIndex == 0)
            {
                lblChooseItem.Enabled = false;

                ddlChooseItem.Enabled = false;
            }
            else
            {
                lblChooseItem.Enabled = false;

                ddlChooseItem.Enabled = false;
            }
        }

        public override bool ApplyChanges()
        {
            // The child controls must exist before they are read; otherwise the fields would still
            // be unset.
            EnsureChildControls();

            SearchBox _sBox = WebPartToEdit as SearchBox;

            _sBox.SetImageUrl = tbxImageUrl.Text;

            _sBox.SetUrl = tbxSetUrl.Text;

            // With the list scope, the search is limited to the chosen list's URL; otherwise the
            // scope's own URL is stored.
            if(ddlScopes.SelectedIndex == 2)
            {
                _sBox.ScopeOption = ddlChooseItem.SelectedValue;
            }
            else
            {
                _sBox.ScopeOption = ddlScopes.SelectedValue;
            }
            
            // Kept so that SyncChanges can select the same scope item again.
            _sBox.Scope = ddlScopes.SelectedValue;
            return true;
        }

        public override void SyncChanges()
        {
            EnsureChildControls();

            SearchBox sBox = WebPartToEdit as SearchBox;

            tbxImageUrl.Text = sBox.SetImageUrl;

            tbxSetUrl.Text = sBox.SetUrl;

            // The controls keep their defaults when ScopeOption is empty.
            if (!string.IsNullOrEmpty(sBox.ScopeOption))
            {
                ddlScopes.SelectedValue = sBox.Scope;

                // Runs the scope handler directly so the list picker is filled before the stored
                // list URL is selected below; the reverse order would have no items to select.
                DdlScopes_SelectedIndexChanged(null, new EventArgs());

                ddlChooseItem.SelectedValue = sBox.ScopeOption;
            }
            
        }

        /// <summary>
        /// Writes four label-and-control blocks in order: result URL, scope, list, image URL. Each
        /// is framed by the EditorRender strings, and all but the last are followed by BottomLine.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(EditorRender.HeadDivStart());

            lblSetUrl.RenderControl(writer);

            writer.Write(EditorRender.DivEnd());

            writer.Write(EditorRender.BodyDivStart());

            tbxSetUrl.RenderControl(writer);

            writer.Write(EditorRender.BodyDivEnd());

            writer.Write(EditorRender.BottomLine());

            //Scope

            writer.Write(EditorRender.HeadDivStart());

            lblScopes.RenderControl(writer);

            writer.Write(EditorRender.DivEnd());

            writer.Write(EditorRender.BodyDivStart());

            ddlScopes.RenderControl(writer);

            writer.Write(EditorRender.BodyDivEnd());

            writer.Write(EditorRender.BottomLine());

            //Choose Items

            writer.Write(EditorRender.HeadDivStart());

            lblChooseItem.RenderControl(writer);

            writer.Write(EditorRender.DivEnd());

            writer.Write(EditorRender.BodyDivStart());

            ddlChooseItem.RenderControl(writer);

            writer.Write(EditorRender.BodyDivEnd());

            writer.Write(EditorRender.BottomLine());

            //ImageUrl

            writer.Write(EditorRender.HeadDivStart());

            lblImageUrl.RenderControl(writer);

            writer.Write(EditorRender.DivEnd());

            writer.Write(EditorRender.BodyDivStart());

            tbxImageUrl.RenderControl(writer);

            writer.Write(EditorRender.BodyDivEnd());
        }
    }
}

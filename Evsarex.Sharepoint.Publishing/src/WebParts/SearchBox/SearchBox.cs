/*
 * Search box web part made of a text box and an image button. A click redirects to SetUrl, or to
 * the current page, with the search text in the k query parameter and ScopeOption in u. On render,
 * an incoming k value is put back into the box. The shared personalizable properties are edited
 * through SearchBoxEditorPart, which IWebEditable supplies and points at this web part.
 */
namespace Evsarex.Sharepoint.Publishing.WebParts.SearchBox
{
    using System;
    using System.Xml.Serialization;
    using System.Data.SqlClient;
    using System.ComponentModel;
    using System.Resources;
    using System.Collections.Generic;
    using System.Security.Permissions;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls.WebParts;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.WebControls;
    using Microsoft.SharePoint.WebPartPages;
    using Microsoft.SharePoint.Utilities;

    [ToolboxItemAttribute(false)]
    public class SearchBox : WebPart, IWebEditable
    {
        /// <summary>
        /// The default button image, used until SetImageUrl is changed.
        /// </summary>
        const string constBtnImageUrl = "/EvsarexStyleLibrary/mc/mcimages/srch_btn.png";
        /// <summary>
        /// A stored ScopeOption equal to this token is read back as the current site collection's
        /// URL.
        /// </summary>
        const string constSiteColUrl = "~sitecollection/";
        string scope;
        string scopeOption;

        /// <summary>
        /// The target page for searches; when it is empty, Btn_Click searches on the current page.
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        public string SetUrl
        {
            get { return setUrl;}
            set { setUrl = value;}
        }

        TextBox tbxSearch;
        ImageButton imgBtnSearch;
        string setImageUrl = constBtnImageUrl;
        string setUrl;

        [Personalizable(PersonalizationScope.Shared)]
        public string Scope
        {
            get
            {
                return scope;
            }
            set
            {
                scope = value;
            }
        }

        [Personalizable(PersonalizationScope.Shared)]
        public string ScopeOption
        {
            get
            {
                // The token is resolved on every read, so the URL follows whichever site
                // collection the part is shown in.
                if(scopeOption == constSiteColUrl)
                {
                    return SPContext.Current.Site.Url;
                }
                else
                    return scopeOption;
            }
            set
            {
                scopeOption = value;
            }
        }

        [Personalizable(PersonalizationScope.Shared)]
        public string SetImageUrl
        {
            get
            {
                return setImageUrl;
            }
            set
            {
                setImageUrl = value;
            }
        }

        /// <summary>
        /// Create our search text box and search buttons
        /// </summary>
        protected override void CreateChildControls()
        {
            tbxSearch = new TextBox();

            tbxSearch.Width = 180;

            tbxSearch.Attributes["class"] = "ms-searchbox";

            Controls.Add(tbxSearch);

            imgBtnSearch = new ImageButton();

            imgBtnSearch.Width = 32;
            imgBtnSearch.Height = 32;

            // The image URL is read when the controls are created, so a new SetImageUrl takes
            // effect on the next creation.
            imgBtnSearch.ImageUrl = SetImageUrl;

            Controls.Add(imgBtnSearch);

            imgBtnSearch.Click += new ImageClickEventHandler(Btn_Click);
        }

        /// <summary>
        /// Whenever search button is pressed, it will check the SetUrl field,
        /// if it is empty, make Url redirection string to current relative url of the current page,
        /// if not, go to the SetUrl.
        /// </summary>
        protected void Btn_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SetUrl))
            {
                // AbsolutePath leaves out the current query string, so earlier k and u values are
                // not carried into the new URL.
                string targetUrl = HttpContext.Current.Request.Url.AbsolutePath;

                // Both values are URL-encoded. A search for "a b" becomes k=a+b, and a scope URL's
                // ':' and '/' are escaped.
                HttpContext.Current.Response.Redirect(targetUrl + "?k=" + HttpUtility.UrlEncode(tbxSearch.Text) + "&u=" + HttpUtility.UrlEncode(ScopeOption));
            }
            else
            {
                HttpContext.Current.Response.Redirect(SetUrl + "?k=" + HttpUtility.UrlEncode(tbxSearch.Text) + "&u=" + HttpUtility.UrlEncode(ScopeOption));
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            //if the returned URL has "k" QueryString, we want to read the query string and set the value of the search box to query string
            if (HttpContext.Current.Request.QueryString["k"] != null)
            {
                tbxSearch.Text = HttpContext.Current.Request.QueryString["k"];

                if(!string.IsNullOrEmpty(HttpContext.Current.Request.QueryString["u"]))
                {
                    // Scope receives the URL-encoded form of u, not the raw decoded query value.
                    Scope = HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString["u"]);
                }

            }

            // A one-row table puts the text box and the button side by side.
            writer.Write("<table><tr><td width=\"130px\">");

            tbxSearch.RenderControl(writer);

            writer.Write("</td>");

            writer.Write("<td>");

            imgBtnSearch.Attributes.Add("style", "float:left");

            imgBtnSearch.RenderControl(writer);

            writer.Write("</td>");

            writer.Write("</tr></table>");

        }

        /// <summary>
        /// Create default edit view
        /// </summary>
        /// <returns></returns>
        EditorPartCollection IWebEditable.CreateEditorParts()
        {
            List<EditorPart> editorParts = new List<EditorPart>();

            SearchBoxEditorPart serachBoxEditorPart = new SearchBoxEditorPart();

            // The ID is derived from the web part's own ID, which keeps it distinct for each
            // search box on a page.
            serachBoxEditorPart.ID = this.ID + "_editorPart";

            editorParts.Add(serachBoxEditorPart);

            return new EditorPartCollection(editorParts);
        }

        /// <summary>
        /// The object that the editor parts edit: this web part
        /// </summary>
        object IWebEditable.WebBrowsableObject
        {
            get { return this; }
        }
    }
}

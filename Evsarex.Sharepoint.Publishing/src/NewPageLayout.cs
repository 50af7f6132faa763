/*
 * Builds a page where an editor picks a content type group and a content type, enters a file name,
 * a title and a description, and then creates a new page layout file from generated markup. On
 * first load the group list is filled from the site's available content types and the group named
 * in resources is preselected. The type list and its description label then follow the chosen
 * group and type. CreatePageLayout writes GetTemplate's markup into the library whose title comes
 * from resources, sets the new item's title, comment, content type and associated content type
 * columns, and sends the browser back to its source page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;

namespace Evsarex.Sharepoint.Publishing
{
	public class NewPageLayout : Microsoft.SharePoint.WebControls.LayoutsPageBase
	{
		/// <summary>
		/// Resource file for this add-on's own strings: the preselected group name, the library
		/// title and the content type name given to new layouts.
		/// </summary>
		const string constResource = "FenbeVo";
		/// <summary>
		/// Resource file for built-in column display names, looked up with the keys below so that
		/// column names match the site's language.
		/// </summary>
		const string constCoreResource = "wss";
		const string constEvsarexPublishingContentTypeGroupName = "evsarexPublishingGroup";
		/// <summary>
		/// Group that holds hidden content types; it is taken out of the group list after the list
		/// is filled.
		/// </summary>
		const string constPropertyHidden = "_Hidden";
		const string constCreateNewContentTypePagePath = "/_layouts/ctypenew.aspx";
		const string constPageLayoutsLibraryTitle = "pageLayoutTitle";
		const string constPropertyTarget = "Target";
		const string constTargetValueBlank = "_blank";

		/// <summary>
		/// These two are resource keys, not column names. Each one is turned into a display name
		/// through the core resource before it indexes the list item.
		/// </summary>
		const string constPropertyTitle = "lstsetng_name_title";
		const string constPropertyComment = "versions_CommentsCol";
		/// <summary>
		/// Used directly as a column name, with no resource lookup.
		/// </summary>
		const string constPrpertyContentType = "ContentType";

		/// <summary>
		/// Column name used as it stands; CreatePageLayout stores a three-part multi-column value
		/// in it.
		/// </summary>
		const string constPropertyAssociatedContentType = "AssociatedContentType";

		/// <summary>
		/// Resource key for the content type name assigned to each new layout file.
		/// </summary>
		const string constContenttypPageLayout = "pgeLayout";
		const string constAspxExtension = ".aspx";
		#region ControlsDeclaration
		protected System.Web.UI.WebControls.Literal litNewPageLayout;
		protected System.Web.UI.WebControls.Literal litNewPageLayout1;
		protected System.Web.UI.WebControls.Literal litAssociatedContentType;
		protected System.Web.UI.WebControls.Literal litNewPageLayoutDescription;
		protected System.Web.UI.WebControls.Literal litContentTypeGroup;
		protected System.Web.UI.WebControls.DropDownList ddlContentGroup;
		protected System.Web.UI.WebControls.Literal litContentTypeName;
		protected System.Web.UI.WebControls.DropDownList ddlContentName;
		protected System.Web.UI.WebControls.Literal litDescript;
		protected System.Web.UI.WebControls.Label lblContentTypeDescription;
		protected System.Web.UI.HtmlControls.HtmlAnchor lnkNewContentType;
		protected System.Web.UI.WebControls.Literal litNewSiteContent;
		protected System.Web.UI.WebControls.Literal litPageLayoutDescript;
		protected System.Web.UI.WebControls.Literal litPageLayoutDetails;
		protected System.Web.UI.WebControls.Literal litURLName;
		protected System.Web.UI.WebControls.TextBox tbxUrlName;
		protected System.Web.UI.WebControls.Literal litAlertMsg;
		protected System.Web.UI.WebControls.Literal litAlertMsg1;
		protected System.Web.UI.WebControls.Literal litWelcome;
		protected System.Web.UI.WebControls.Literal litTitlee;
		protected System.Web.UI.WebControls.TextBox tbxTitle;
		protected System.Web.UI.WebControls.Literal litDecri;
		protected System.Web.UI.WebControls.TextBox tbxDesc;
		protected System.Web.UI.WebControls.Button btnOk;
		protected System.Web.UI.WebControls.Button btnCancl;
		#endregion
		/// <summary>
		/// On Page load.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, EventArgs e)
		{
			// The lists are filled only on first load, so a postback from the drop-downs or
			// buttons does not reset the editor's choices.
			if (IsPostBack) return;

			SPWeb web = SPContext.Current.Web;

			// contentTypes holds every available content type. groupNames records the group names
			// already added, so each group appears once in ddlContentGroup, in order of first
			// appearance.
			var contentTypes = new ArrayList();
			var groupNames = new ArrayList();

			foreach (SPContentType contentype in web.AvailableContentTypes)
			{
				contentTypes.Add(contentype);
			}
			foreach (SPContentType contentType in contentTypes)
			{
				if (!(groupNames.Contains(contentType.Group)))
				{
					groupNames.Add(contentType.Group);
					ddlContentGroup.Items.Add(contentType.Group);
				}
			}

			// Remove with text that matches no item has no effect, so this is harmless when no
			// type is in that group.
			ddlContentGroup.Items.Remove(constPropertyHidden);
			
			// The type list below is filled for this same resource-defined group, so both
			// drop-downs agree on first display.
			ddlContentGroup.SelectedValue = Localization.GetValue(constResource, constEvsarexPublishingContentTypeGroupName);

			SPContentTypeCollection conTypes = web.AvailableContentTypes;

			foreach (SPContentType ct in conTypes)
			{
				if (ct.Group == Localization.GetValue(constResource,constEvsarexPublishingContentTypeGroupName))
				{
					ddlContentName.Items.Add(new ListItem(ct.Name, ct.Id.ToString()));
				}
			}

			// With no matching types the description label stays empty. Otherwise it shows the
			// first type's description, which matches the drop-down's default selection of item 0.
			if (ddlContentName.Items.Count > 0)
			{
				SPContentType selectedType =
					conTypes[new SPContentTypeId(ddlContentName.Items[0].Value)];
				lblContentTypeDescription.Text = selectedType.Description;
			}
			// The link opens the platform's new content type page for the current site in a new
			// window.
			lnkNewContentType.HRef = web.Url + constCreateNewContentTypePagePath;
			lnkNewContentType.Attributes[constPropertyTarget] = constTargetValueBlank;
		}

		/// <summary>
		/// Select content type for drop down box.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void ddlContentGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing first stops types from the previous group staying in the list. The
			// description is refreshed only when the new group has types, so an empty group leaves
			// the old text in the label.
			ddlContentName.Items.Clear();

			SPWeb web = SPContext.Current.Web;

			SPContentTypeCollection conTypes = web.AvailableContentTypes;
			foreach (SPContentType ct in conTypes)
			{
				if (ct.Group == ddlContentGroup.SelectedValue)
				{
					ddlContentName.Items.Add(new ListItem(ct.Name, ct.Id.ToString()));
				}
			}
			if (ddlContentName.Items.Count > 0)
			{
				SPContentType selectedType =
					conTypes[new SPContentTypeId(ddlContentName.Items[0].Value)];
				lblContentTypeDescription.Text = selectedType.Description;
			}
		}

		/// <summary>
		/// Each item's value is the content type id as a string, so the type is looked up again by
		/// that id to show its description.
		/// </summary>
		protected void ddlContentName_SelectedIndexChanged(object sender, EventArgs e)
		{
			SPContentTypeId selectedContentTypeId = new SPContentTypeId(ddlContentName.SelectedValue);
			SPWeb web = SPContext.Current.Web;
			SPContentType selectedContentType = web.AvailableContentTypes[selectedContentTypeId];
			lblContentTypeDescription.Text = selectedContentType.Description;
		}
		
		/// <summary>
		/// Event for creating new page layout.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void CreatePageLayout(object sender, EventArgs e)
		{
			SPWeb web = SPContext.Current.Web;
			// TryGetList returns null when no list has the localized title. The method then
			// returns without creating a file or redirecting.
			SPList pageLayoutLibrary = web.Lists.TryGetList(
				Localization.GetValue(constResource,constPageLayoutsLibraryTitle));
			if (pageLayoutLibrary == null)return;
			SPFolder pageLayoutsRootFolder = pageLayoutLibrary.RootFolder;
			System.IO.MemoryStream memoryStreamForNewPage = new System.IO.MemoryStream();
			System.IO.StreamWriter streamWriterForNewPage = new System.IO.StreamWriter(memoryStreamForNewPage);

			String defaultNewPage = GetTemplate();

			streamWriterForNewPage.Write(defaultNewPage);
			// Flush pushes the writer's buffered template text into the MemoryStream, and the
			// stream is rewound so that the upload reads the template from its start.
			streamWriterForNewPage.Flush();
			memoryStreamForNewPage.Position = 0;

			// The file name is the text box value plus .aspx, so "NewsLayout" becomes
			// "NewsLayout.aspx". The true argument overwrites an existing file of that name.
			pageLayoutsRootFolder.Files.Add(tbxUrlName.Text + constAspxExtension, 
				memoryStreamForNewPage, true);

			// The file is fetched again by the same name to reach its list item, whose columns are
			// set next.
			SPFile newPage = pageLayoutsRootFolder.Files[tbxUrlName.Text + constAspxExtension];
			SPListItem listItem = newPage.Item;

			//Add user defined publishing columns.
			listItem[Localization.GetValue(constCoreResource,constPropertyTitle)] = tbxTitle.Text;
			listItem[Localization.GetValue(constCoreResource,constPropertyComment)] = tbxDesc.Text;
			// The content type is assigned by the name held in the add-on's resources.
			listItem[constPrpertyContentType] =
				Localization.GetValue(constResource, constContenttypPageLayout);

			// The associated content type is stored as three parts in this order: group name, type
			// name and type id string. For example, group "Pages" with type "Article" gives
			// "Pages", "Article" and that type's id.
			SPFieldMultiColumnValue selectedassociatedcontenttype =
					new SPFieldMultiColumnValue(3);
			selectedassociatedcontenttype[0] = ddlContentGroup.SelectedValue;
			selectedassociatedcontenttype[1] = ddlContentName.SelectedItem.Text;
			selectedassociatedcontenttype[2] = ddlContentName.SelectedValue;
			listItem[constPropertyAssociatedContentType] = selectedassociatedcontenttype;
			// A single Update writes the title, comment, content type and associated content type
			// values together.
			listItem.Update();

			//Redirection to the source page.
			SPUtility.Redirect(String.Empty, SPRedirectFlags.UseSource, this.Context);
		}

		/// <summary>
		/// Event for cancel button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void DoCancel(object sender, EventArgs e)
		{
			// Leaves without saving and returns to the page given as the source, just as
			// CreatePageLayout does after it creates the file.
			SPUtility.Redirect(String.Empty, SPRedirectFlags.UseSource, this.Context);
		}

		/// <summary>
		/// Get the template.
		/// </summary>
		/// <returns>Template.</returns>
		private String GetTemplate()
		{
			// The generated markup uses the custom master page, registers the edit field control,
			// shows the item's Title as the page title and renders the title column through that
			// control in the main area.
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.AppendLine("<%@ Page language=\"C#\" MasterPageFile=\"~masterurl/custom.master\"   Inherits=\"Evsarex.Sharepoint.Publishing.EvsarexPublishingPage,Evsarex.Sharepoint.Publishing,Version=1.0.0.0,Culture=neutral,PublicKeyToken=76ac3abf0faf5e48\" meta:progid=\"SharePoint.WebPartPage.Document\" meta:webpartpageexpansion=\"full\"  %>");
			builder.AppendLine("<%@ Register Tagprefix=\"SharePoint\" Namespace=\"Microsoft.SharePoint.WebControls\" Assembly=\"Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c\" %> <%@ Register Tagprefix=\"Utilities\" Namespace=\"Microsoft.SharePoint.Utilities\" Assembly=\"Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c\" %> <%@ Import Namespace=\"Microsoft.SharePoint\" %> <%@ Assembly Name=\"Microsoft.Web.CommandUI, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c\" %> <%@ Register Tagprefix=\"WebPartPages\" Namespace=\"Microsoft.SharePoint.WebPartPages\" Assembly=\"Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c\" %>");
			builder.AppendLine("<%@ Register TagPrefix=\"EvsarexPublishing\" TagName=\"PageEdit\" src=\"~/_CONTROLTEMPLATES/Evsarex.Sharepoint.Publishing/EditFieldControl.ascx\" %>");
			builder.AppendLine("<asp:Content ContentPlaceholderID=\"PlaceHolderPageTitle\" runat=\"server\"><SharePoint:FieldValue id=\"PageTitle\" FieldName=\"Title\" runat=\"server\"/></asp:Content>");
			builder.AppendLine("<asp:Content ContentPlaceholderID=\"PlaceHolderMain\" runat=\"server\">");
			builder.AppendLine("<div><h1 class=\"ms-rteElement-H1B\" style=\"margin-bottom:0px\"><span><span>");
			builder.AppendLine("<EvsarexPublishing:PageEdit id=\"PageEditTitle_Default\"  runat=\"server\"");
			// FieldName is the localized title display name, the same one CreatePageLayout fills,
			// so the control finds the column on the item.
			builder.AppendLine("FieldName=\"" + Localization.GetValue(constCoreResource,constPropertyTitle) + "\"/>");
			builder.AppendLine("</span></span></h1><div></div></div></asp:Content>");
			return builder.ToString();
		}
	}
}

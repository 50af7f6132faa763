/*
 * Runs in a modal dialog and lets a user pick an address within the current site. First load puts
 * the site's welcome page in the text box and builds a left tree with the site as root and each
 * visible list beneath it. Choosing a list fills the right tree with that list's folders and
 * files, all the way down. Choosing a node copies its url into the text box, and Ok closes the
 * dialog and returns that text, while Cancel closes it and returns nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;

namespace Evsarex.Sharepoint.Publishing
{
	public class UrlPicker : Microsoft.SharePoint.WebControls.LayoutsPageBase
	{
		const string constFolderIconPath = @"\_layouts\images\FOLDER.GIF";
		const string constDefaultIconPath = @"\_layouts\images\ICGEN.GIF";
		const string constImageFolderPath = @"\_layouts\images\";
		const string constOkScriptStart = "<script type=\"text/javascript\">window.frameElement.commonModalDialogClose(1,'";
		const string constOkScriptEnd = "');</script>";
		const string constCancelScript = "<script type=\"text/javascript\">window.frameElement.commonModalDialogClose();</script>";
		const string constTarget = "_self";
		const string constFormFolder = "Forms";
		#region ControlsDeclaration
		protected System.Web.UI.WebControls.Literal litUrlPicker;
		protected System.Web.UI.WebControls.Literal litUrlPicker1;
		protected System.Web.UI.WebControls.Panel pnlLeft;
		protected System.Web.UI.WebControls.TreeView trvLeft;
		protected System.Web.UI.WebControls.Panel pnlMain;
		protected System.Web.UI.WebControls.TreeView trvMain;
		protected System.Web.UI.WebControls.Literal litUrl;
		protected System.Web.UI.WebControls.TextBox tbxUrl;
		protected System.Web.UI.WebControls.Button btnOk;
		protected System.Web.UI.WebControls.Button btnCancel;
		#endregion
		/// <summary>
		/// Page load.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			// The trees and the text box are set up once; later postbacks work on the state
			// already built.
			if (IsPostBack)return;

			SPWeb web = SPContext.Current.Web;
			tbxUrl.Text = web.RootFolder.WelcomePage;

			TreeNode rootNode = new TreeNode(web.Title, null, null, null, constTarget);
			trvLeft.Nodes.Add(rootNode);

			foreach (SPList list in web.Lists)
			{
				if (!list.Hidden)
				{
					// Each list node's value is the list title, which ListSelected later passes to
					// TryGetList to find the list again.
					TreeNode listNode = new TreeNode(list.Title, list.Title, list.ImageUrl, null, constTarget);
					rootNode.ChildNodes.Add(listNode);
				}
			}
		}

		/// <summary>
		/// Item selected in left tree view.
		/// </summary>
		protected void ListSelected(object sender, EventArgs e)
		{
			// The right tree is cleared first; if no list has the selected title, it stays empty.
			trvMain.Nodes.Clear();
			SPWeb web = SPContext.Current.Web;
			SPList list = web.Lists.TryGetList(trvLeft.SelectedValue);
			SPFolder folder;
			TreeNode folderNode;
			if (list == null)return;
			folder = list.RootFolder;
			folderNode = new TreeNode(list.Title, folder.Url);
			LoadFolderNodes(folder, folderNode);
			trvMain.Nodes.Add(folderNode);
			folderNode.Expand();
		}

		/// <summary>
		/// Load folder nodes in right tree view.
		/// </summary>
		/// <param name="folder">Current SPfolder.</param>
		/// <param name="folderNode">Tree view node.</param>
		private void LoadFolderNodes(SPFolder folder, TreeNode folderNode)
		{
			foreach (SPFolder subfolder in folder.SubFolders)
			{
				// Folders named Forms are skipped. Recursion runs before the node is added, so
				// each folder node arrives with its whole subtree.
				if (subfolder.Name != constFormFolder)
				{
					TreeNode node = new TreeNode(subfolder.Name, subfolder.Url, constFolderIconPath);
					//call this method recursively
					LoadFolderNodes(subfolder, node);
					folderNode.ChildNodes.Add(node);
				}
			}

			foreach (SPFile file in folder.Files)
			{
				string imageFilePath = string.Empty;
				// Files with no icon get a generic image; otherwise the icon is joined to the
				// images folder, so an IconUrl of x.gif becomes \_layouts\images\x.gif.
				if (string.IsNullOrEmpty(file.IconUrl))
				{
					imageFilePath = constDefaultIconPath;
				}
				else
				{ 
					imageFilePath = constImageFolderPath + file.IconUrl;
				}
				TreeNode node = new TreeNode(file.Name, file.Url, imageFilePath);
				folderNode.ChildNodes.Add(node);
			}
		}

		protected void NodeSelected(object sender, EventArgs e)
		{
			TreeNode selectedNode = trvMain.SelectedNode;
			// Node values are folder or file urls, so the text box receives a url rather than a
			// display name.
			tbxUrl.Text = selectedNode.Value;
		}

		/// <summary>
		/// Ok Event.
		/// </summary>
		protected void Ok(object sender, EventArgs e)
		{
			this.Page.Response.Clear();
			// The response is replaced by a script that closes the dialog with result 1 and the
			// text as the return value. The encoding stops quotes in the text from breaking the
			// string literal, and ending the response keeps the rest of the page from rendering.
			this.Page.Response.Write(constOkScriptStart + SPHttpUtility.EcmaScriptStringLiteralEncode(tbxUrl.Text) + constOkScriptEnd);
			this.Page.Response.End();
		}

		/// <summary>
		/// Cancel Event.
		/// </summary>
		protected void Cancel(object sender, EventArgs e)
		{
			this.Page.Response.Clear();
			// Closing the dialog with no arguments hands no value back to the page that opened it.
			this.Page.Response.Write(constCancelScript);
			this.Page.Response.End();
		}
	}
}

/*
 * Edits the current web's top navigation bar from a layouts page. On the first request, Page_Load
 * has LoadTree copy the web's TopNavigationBar nodes into the trvTopNav tree, with each tree
 * node's value set to the navigation node's Id as text. Every handler reads that value back,
 * fetches the node with GetNodeById, changes and saves it, then clears the tree and rebuilds it
 * from SharePoint. btnAddTitle.CommandArgument is the state that EditNode, AddTitle and ClearBoxes
 * share: it decides whether AddTitle creates a node or edits the selected one.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Navigation;
using Microsoft.SharePoint.WebControls;

namespace Evsarex.Sharepoint.Publishing
{
    public class Navigation : LayoutsPageBase
    {
        /// <summary>
        /// ASP.NET sets each of these protected fields to the page control with the same ID when
        /// the page is built.
        /// </summary>
        protected Literal litNavigation;
        protected Literal litNavigation1;
        protected Literal litNavigation2;
        protected Literal litNavDescription;
        protected CheckBox chBxInheritParent;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected LinkButton lnkGoUp;
        protected Literal litUp;
        protected LinkButton lnkGoDown;
        protected Literal litDown;
        protected LinkButton lnkDelete;
        protected Literal litDelete;
        protected LinkButton lnkEdit;
        protected Literal litEdit;
        protected Literal litAddNewTitle;
        protected System.Web.UI.HtmlControls.HtmlGenericControl AddTitlePanel;
        protected Literal litTitle;
        protected TextBox tbxTitle;
        protected Literal litUrl;
        protected TextBox tbxUrl;
        protected System.Web.UI.HtmlControls.HtmlInputButton inptbrowse;
        protected CheckBox chBxExternalLink;
        protected CheckBox chBxNewWindow;
        protected Literal litUser;
        protected PeopleEditor pEditGroup;
        protected Button btnAddTitle;
        protected Button btnCancel;
        protected Image error;
        protected TreeView trvTopNav;
        /// <summary>
        /// SPFile.IconUrl gives only an icon file name, so GetIconFile puts this folder in front of
        /// it: an IconUrl of icdocx.png becomes /_Layouts/Images/icdocx.png.
        /// </summary>
        const string constIconFolderPath = "/_Layouts/Images/";
        const string constDefaultIconPath = "/_Layouts/Images/itdl.png";
        /// <summary>
        /// AddTitle compares btnAddTitle.CommandArgument with these values by exact, case-sensitive
        /// ==; EditNode sets Edit and ClearBoxes sets add.
        /// </summary>
        const string constAddCommand = "add";
        const string constEditCommand = "Edit";
        const string constPropertyTarget = "Target";
        const string constTargetBlankValue = "_blank";
        /// <summary>
        /// Written to the Display style of AddTitlePanel: None hides the add/edit form and Block
        /// shows it.
        /// </summary>
        const string constPropertyDisplay = "Display";
        const string constDisplayValueNone = "None";
        const string constDisplayValueBlock = "Block";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is built only on the first request; on postbacks it comes back from view
            // state, and each handler that changes the navigation rebuilds the tree itself.
            if (!IsPostBack)
            {
                LoadTree();

                // The root web has no parent navigation to inherit, so the inherit checkbox is
                // disabled there.
                if (SPContext.Current.Web == SPContext.Current.Site.RootWeb)
                {
                    chBxInheritParent.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Appends to trvTopNav.Nodes without clearing it, so every caller after the first load
        /// clears the tree before calling.
        /// </summary>
        private void LoadTree()
        {
            SPWeb w = SPContext.Current.Web;

            // When the web shares its parent's top navigation, the tree stays empty and the
            // inherit checkbox is checked, so there is nothing to edit.
            if (!w.Navigation.UseShared) // If not using parent settings
            {
                SPNavigationNodeCollection nodes = w.Navigation.TopNavigationBar;

                foreach (SPNavigationNode node in nodes)
                {
                    // The value is the navigation node's Id as text; the handlers turn it back
                    // into an int for GetNodeById.
                    TreeNode tnode = new TreeNode(node.Title, node.Id.ToString(), GetIconFile(node));

                    trvTopNav.Nodes.Add(tnode);

                    GetChildNode(node, tnode);

                }
                trvTopNav.ExpandAll();
            }
            else
            {
                chBxInheritParent.Checked = true;
            }
        }

        /// <summary>
        /// Receives navigation node and corresponding TreeNode and calls method to 
        /// add Children tree nodes to corresponding children navigation items
        /// </summary>
        /// <param name="node">SPNavigationNode</param>
        /// <param name="tnode">TreeNode</param>
        protected void GetChildNode(SPNavigationNode node, TreeNode tnode)
        {
            // tnode is reused for each new child, so the parent is kept here. The recursion goes
            // depth first: for A with children B and C, and D under B, the tree gets A > B > D,
            // then A > C.
            TreeNode parentTreeNode = tnode;

            SPNavigationNodeCollection nodes = node.Children;

            foreach (SPNavigationNode n in nodes)
            {
                tnode = new TreeNode(n.Title, n.Id.ToString(), GetIconFile(n));

                parentTreeNode.ChildNodes.Add(tnode);

                GetChildNode(n, tnode);
            }
        }

        /// <summary>
        /// Passes the URl of the Node item to the Get file to get the file icons
        /// If not a Document, then use the custom made itdl.png file from LAYOUTS/images folder
        /// </summary>
        /// <param name="node"></param>
        /// <returns>Returns URl string of the Navigation item. </returns>
        private string GetIconFile(SPNavigationNode node)
        {
            SPWeb w = SPContext.Current.Web;

            string imgUrl = string.Empty;

            try
            {
                SPFile file = w.GetFile(node.Url);

                // Only a file held in a document library gets its own type icon; any other URL, or
                // any exception from the lookup, gets itdl.png.
                if (file.InDocumentLibrary)
                    imgUrl = constIconFolderPath + file.IconUrl;
                else
                {
                    imgUrl = constDefaultIconPath;
                }
            }
            catch
            {
                imgUrl = constDefaultIconPath;
            }

            return imgUrl;
        }

        /// <summary>
        /// Add new Title or Edit existing Title
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void AddTitle(object sender, EventArgs e)
        {
            // On any failure, the error image appears with the exception message as its tooltip,
            // and the form stays shown so the input can be corrected.
            try
            {
                SPWeb w = SPContext.Current.Web;

                SPNavigationNodeCollection nodesCol = w.Navigation.TopNavigationBar;

                SPNavigationNode parentNode;

                SPNavigationNode titleNode = null;

                if (btnAddTitle.CommandArgument == constAddCommand)
                {
                    titleNode = new SPNavigationNode(tbxTitle.Text, tbxUrl.Text, chBxExternalLink.Checked);

                    // With a tree node selected, the new node becomes its last child; with none
                    // selected, it is appended at the top level of the bar.
                    if (trvTopNav.SelectedValue != string.Empty)
                    {
                        parentNode = nodesCol.Navigation.GetNodeById(int.Parse(trvTopNav.SelectedValue));

                        parentNode.Children.AddAsLast(titleNode);

                        parentNode.Update();
                    }
                    else
                    {
                        nodesCol.AddAsLast(titleNode);
                    }


                    // The new-window choice is stored as the Target property set to _blank. It is
                    // applied only when adding; editing leaves a node's Target as it was.
                    if (chBxNewWindow.Checked)
                    {
                        if (titleNode.Properties.ContainsKey(constPropertyTarget))
                        {
                            titleNode.Properties.Remove(constPropertyTarget);
                        }
                        titleNode.Properties[constPropertyTarget] = constTargetBlankValue;
                    }
                }
                else if (btnAddTitle.CommandArgument == constEditCommand)
                {
                    // Editing changes only Title and Url; the external flag stays locked by
                    // EditNode and the new-window checkbox is not read.
                    titleNode = nodesCol.Navigation.GetNodeById(Convert.ToInt32(trvTopNav.SelectedValue));

                    titleNode.Title = tbxTitle.Text;

                    titleNode.Url = tbxUrl.Text;
                }


                titleNode.Update();

                // After a successful save, the tree is rebuilt from the stored navigation, and
                // ClearBoxes hides the form and returns it to add mode.
                trvTopNav.Nodes.Clear();

                LoadTree();

                ClearBoxes();

            }
            catch (Exception ex)
            {
                error.Visible = true;

                error.ToolTip = ex.Message;

                this.AddTitlePanel.Style.Add(constPropertyDisplay, constDisplayValueBlock);
            }
        }

        protected void DeleteNode(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(trvTopNav.SelectedValue)) return;

            SPWeb w = SPContext.Current.Web;

            SPNavigationNodeCollection nodesCol = w.Navigation.TopNavigationBar;

            SPNavigationNode nodeToDelete = nodesCol.Navigation.GetNodeById(Convert.ToInt32(trvTopNav.SelectedValue));

            // A top-level node is deleted from the top navigation collection itself, and any
            // deeper node from its parent's Children.
            if (nodeToDelete.Parent.Id == nodesCol.Parent.Id)
            {
                nodesCol.Delete(nodeToDelete);
            }
            else
            {
                nodeToDelete.Parent.Children.Delete(nodeToDelete);
            }

            trvTopNav.Nodes.Clear();

            LoadTree();

            // Redirecting to the same URL ends this response and makes the browser request the
            // page again with a GET, so Page_Load builds the tree anew.
            HttpContext.Current.Response.Redirect(HttpContext.Current.Request.Url.ToString());
        }

        protected void GoDown(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(trvTopNav.SelectedValue)) return;

            SPWeb w = SPContext.Current.Web;

            SPNavigationNodeCollection nodesCol = w.Navigation.TopNavigationBar;

            SPNavigationNode selectedNode = nodesCol.Navigation.GetNodeById(Convert.ToInt32(trvTopNav.SelectedValue));

            SPNavigationNode node;

            int selectedNodeIndex = 0;

            foreach (SPNavigationNode nod in selectedNode.Parent.Children)
            {
                if (nod.Id == selectedNode.Id) // find the right index of the selected node inside childnodes array
                {
                    break;
                }

                selectedNodeIndex += 1;
            }

            // The value path, the Ids from the root joined by the tree's separator, still matches
            // after the rebuild because a move within the same parent keeps every Id and ancestor.
            string selectedValuePath = trvTopNav.SelectedNode.ValuePath;

            // The last sibling stays where it is; otherwise Move places the node after its next
            // sibling. With siblings A, B, C and B selected, index 1 gives C and the order becomes
            // A, C, B.
            if(selectedNodeIndex != selectedNode.Parent.Children.Count-1)
            {
                node = selectedNode.Parent.Children[selectedNodeIndex + 1];

                selectedNode.Move(selectedNode.Parent.Children, node);
            }
            
            trvTopNav.Nodes.Clear();

            LoadTree();

            // Selects the same node again in the rebuilt tree so another click moves it further.
            trvTopNav.FindNode(selectedValuePath).Selected = true;
        }

        protected void GoUp(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(trvTopNav.SelectedValue)) return;

            SPWeb w = SPContext.Current.Web;

            SPNavigationNodeCollection nodesCol = w.Navigation.TopNavigationBar;

            SPNavigationNode selectedNode = nodesCol.Navigation.GetNodeById(Convert.ToInt32(trvTopNav.SelectedValue));

            SPNavigationNode node;

            int selectedNodeIndex = 0;

            foreach(SPNavigationNode nod in selectedNode.Parent.Children)
            {
                if(nod.Id == selectedNode.Id) // find the right index of the selected node inside childnodes array
                {
                    break;
                }
                selectedNodeIndex += 1;
            }

            string selectedValuePath = trvTopNav.SelectedNode.ValuePath;

            // Moving up one place means going after the sibling two places before: with A, B, C
            // and C selected, index 2 gives A and the order becomes A, C, B. At index 0 or 1 the
            // node goes first.
            if (selectedNodeIndex - 2 < 0)
            {
                SPNavigationNodeCollection nodecol = selectedNode.Parent.Children;

                selectedNode.MoveToFirst(nodecol);
            }
            else
            {
                node = selectedNode.Parent.Children[selectedNodeIndex - 2];

                selectedNode.Move(selectedNode.Parent.Children, node);
            }

            trvTopNav.Nodes.Clear();

            LoadTree();

           trvTopNav.FindNode(selectedValuePath).Selected = true;

        }

        protected void EditNode(object sender, EventArgs e)
        {
            // Fills the form with the selected node's title, URL and external flag, shows it,
            // locks the external checkbox and switches AddTitle to edit mode; with nothing
            // selected, nothing happens.
            if(!string.IsNullOrEmpty(trvTopNav.SelectedValue))
            {
                SPWeb w = SPContext.Current.Web;

                SPNavigationNodeCollection nodesCol = w.Navigation.TopNavigationBar;

                SPNavigationNode nodeToEdit = nodesCol.Navigation.GetNodeById(Convert.ToInt32(trvTopNav.SelectedValue));

                AddTitlePanel.Style.Add(constPropertyDisplay, constDisplayValueBlock);

                tbxTitle.Text = nodeToEdit.Title;

                tbxUrl.Text = nodeToEdit.Url;

                chBxExternalLink.Checked = nodeToEdit.IsExternal;

                chBxExternalLink.Enabled = false;

                btnAddTitle.CommandArgument = constEditCommand;
            }
        }

        protected void Cancel(object sender, EventArgs e)
        {
            ClearBoxes();
        }

        protected void InheritParentNavigation(object sender, EventArgs e)
        {
            SPWeb w = SPContext.Current.Web;

            // The checkbox state becomes the web's UseShared flag, saved with w.Update; when the
            // web inherits, the rebuilt tree is empty.
            if (chBxInheritParent.Checked)
            {
                w.Navigation.UseShared = true;
            }
            else
            {
                w.Navigation.UseShared = false;
            }

            w.Update();

            trvTopNav.Nodes.Clear();

            LoadTree();
        }

        /// <summary>
        /// Used after a successful save and by Cancel: empties the form, hides it and the error
        /// image, returns AddTitle to add mode and re-enables the external checkbox that EditNode
        /// disabled.
        /// </summary>
        private void ClearBoxes()
        {
            tbxTitle.Text = string.Empty;

            tbxUrl.Text = string.Empty;

            chBxNewWindow.Checked = false;

            chBxExternalLink.Checked = false;

            AddTitlePanel.Style.Add(constPropertyDisplay, constDisplayValueNone);

            btnAddTitle.CommandArgument = constAddCommand;

            error.Visible = false;

            chBxExternalLink.Enabled = true;
        }
    }
}

// Stand-in for SharePoint 2010 (Microsoft.SharePoint.WebControls): the base class of layout
// pages, field controls, the ribbon with the page state commands, and the controls that a master
// page uses to show the web's alternate CSS and top navigation bar.
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint.Navigation;
using Microsoft.Web.CommandUI;

namespace Microsoft.SharePoint.WebControls
{
    /// <summary>
    /// Adds nothing to Page in this stub, unlike SharePoint's LayoutsPageBase, which gives a
    /// layouts page members such as Web and Site.
    /// </summary>
    public class LayoutsPageBase : Page
    {
    }

    public enum SPControlMode
    {
        Invalid,
        Display,
        Edit,
        New
    }

    /// <summary>Shows the current item's value of a field; in edit mode a text box for it.</summary>
    public abstract class BaseFieldControl : Control, INamingContainer
    {
        TextBox textBox;

        protected BaseFieldControl()
        {
            ControlMode = SPControlMode.Display;
        }

        public string FieldName { get; set; }
        public SPControlMode ControlMode { get; set; }

        public object ItemFieldValue
        {
            get
            {
                SPItem item = SPContext.Current.Item;
                return item == null || !item.Fields.ContainsField(FieldName) ? null : item[FieldName];
            }
        }

        /// <summary>In edit mode the text that was posted, else the item's value.</summary>
        public virtual object Value
        {
            get
            {
                EnsureChildControls();
                return textBox == null ? ItemFieldValue : textBox.Text;
            }
            set
            {
                EnsureChildControls();
                if (textBox != null) textBox.Text = Convert.ToString(value);
            }
        }

        protected override void CreateChildControls()
        {
            if (ControlMode != SPControlMode.Edit) return;
            textBox = new TextBox { ID = "TextField", Text = Convert.ToString(ItemFieldValue) };
            Controls.Add(textBox);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (textBox != null) base.Render(writer);
            else writer.Write(HttpUtility.HtmlEncode(Convert.ToString(ItemFieldValue)));
        }
    }

    public class TextField : BaseFieldControl
    {
    }

    public class FieldValue : BaseFieldControl
    {
    }

    /// <summary>
    /// A plain text box in this stub, unlike SharePoint's PeopleEditor, which is a picker that
    /// resolves entries to users and groups.
    /// </summary>
    public class PeopleEditor : TextBox
    {
    }

    public class SPRibbon : Ribbon
    {
        const string constScript = "<script type=\"text/javascript\">var SP = window.SP || {}; SP.Ribbon = { PageState: { PageStateHandler: {}, Handlers: { isSaveEnabled: function () { return true; }, isSaveAndStopEditEnabled: function () { return true; } } } };</script>";

        public static SPRibbon GetCurrent(Page page)
        {
            return page.Items[typeof(SPRibbon)] as SPRibbon;
        }

        public bool CommandUIVisible { get; set; }

        /// <summary>
        /// Empty in this stub, so no tab is made available, unlike SharePoint, where this makes the
        /// ribbon tab with this id available.
        /// </summary>
        public void MakeTabAvailable(string id)
        {
        }

        /// <summary>
        /// Also empty: SharePoint removes the ribbon element with this id, while this stub keeps
        /// everything.
        /// </summary>
        public void TrimById(string id)
        {
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.Items[typeof(SPRibbon)] = this;
        }

        /// <summary>In design mode, a button for each command of the page state control.</summary>
        protected override void Render(HtmlTextWriter writer)
        {
            var pageState = Page.Items[typeof(SPPageStateControl)] as SPPageStateControl;
            WebPartManager manager = WebPartManager.GetCurrentWebPartManager(Page);
            if (!CommandUIVisible || pageState == null || manager == null || manager.DisplayMode != WebPartManager.DesignDisplayMode)
                return;
            writer.Write("<div class=\"ms-cui-ribbon\">" + constScript);
            foreach (SPRibbonCommandHandler handler in pageState.CommandHandlers)
                writer.Write("<input type=\"button\" name=\"{0}\" value=\"{0}\" onclick=\"{1}\" />", handler.ClientSideCommandId, HttpUtility.HtmlAttributeEncode(handler.HandlerCommand));
            writer.Write("</div>");
        }
    }

    public class SPPageStateControl : Control
    {
        static readonly string[] constCommandIds = { "PageStateGroupSave", "PageStateGroupStopEditing", "PageStateGroupSaveAndStop" };

        protected SPRibbonCommandHandler[] commandHandlers;

        internal SPRibbonCommandHandler[] CommandHandlers { get { return commandHandlers; } }

        protected virtual void PopulateCommandHandlers()
        {
            commandHandlers = constCommandIds.Select(id => new SPRibbonCommandHandler(this, id)).ToArray();
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.Items[typeof(SPPageStateControl)] = this;
            PopulateCommandHandlers();
            foreach (SPRibbonCommandHandler handler in commandHandlers) Controls.Add(handler);
        }
    }

    /// <summary>A ribbon command; a control, so that its postback names it as the event target.</summary>
    public class SPRibbonCommandHandler : Control
    {
        readonly string commandId;

        public SPRibbonCommandHandler(SPPageStateControl psc)
        {
        }

        internal SPRibbonCommandHandler(SPPageStateControl psc, string commandId)
        {
            this.commandId = commandId;
        }

        public virtual string ClientSideCommandId { get { return commandId; } }
        public virtual string HandlerCommand { get { return DefaultPostbackHandlerCommand; } }
        public virtual string IsEnabledHandler { get { return "true;"; } }
        public string DefaultPostbackHandlerCommand { get { return Page.ClientScript.GetPostBackEventReference(this, ""); } }
    }

    /// <summary>Links the current web's alternate CSS, when it has one.</summary>
    public class CssLink : Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
            string url = SPContext.Current.Web.AlternateCssUrl;
            if (!string.IsNullOrEmpty(url))
                writer.Write("<link rel=\"stylesheet\" type=\"text/css\" href=\"{0}\" />", HttpUtility.HtmlAttributeEncode(url));
        }
    }

    /// <summary>The top navigation bar of the current web, or of the web it inherits it from.</summary>
    public class AspMenu : Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
            SPWeb web = SPContext.Current.Web;
            while (web.Navigation.UseShared && web.ParentWeb != null) web = web.ParentWeb;
            RenderNodes(writer, web.Navigation.TopNavigationBar);
        }

        static void RenderNodes(HtmlTextWriter writer, SPNavigationNodeCollection nodes)
        {
            if (nodes.Count == 0) return;
            writer.Write("<ul class=\"s4-tn\">");
            foreach (SPNavigationNode node in nodes)
            {
                writer.Write("<li><a href=\"{0}\"{1}>{2}</a>", HttpUtility.HtmlAttributeEncode(node.Url),
                    "_blank".Equals(node.Properties["Target"]) ? " target=\"_blank\"" : "", HttpUtility.HtmlEncode(node.Title));
                RenderNodes(writer, node.Children);
                writer.Write("</li>");
            }
            writer.Write("</ul>");
        }
    }
}

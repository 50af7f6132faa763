// Stand-in for what Mono's System.Web lacks of ASP.NET's web part framework (WebPartManager and its
// display modes), and for SharePoint 2010's web part pages: SPWebPartManager, WebPartPage and a
// WebPartZone with a tool pane that edits a web part through its editor parts and keeps its
// [Personalizable] settings with the stored page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace System.Web.UI.WebControls.WebParts
{
    public sealed class WebPartDisplayMode
    {
        internal WebPartDisplayMode(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class WebPartManager : Control
    {
        public static readonly WebPartDisplayMode BrowseDisplayMode = new WebPartDisplayMode("Browse");
        public static readonly WebPartDisplayMode DesignDisplayMode = new WebPartDisplayMode("Design");

        public static WebPartManager GetCurrentWebPartManager(Page page)
        {
            return page.Items[typeof(WebPartManager)] as WebPartManager;
        }

        /// <summary>
        /// Always Browse in this stub, with no setter, unlike ASP.NET, where the display mode can
        /// be changed, for instance to design mode.
        /// </summary>
        public virtual WebPartDisplayMode DisplayMode { get { return BrowseDisplayMode; } }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.Items[typeof(WebPartManager)] = this;
        }
    }
}

namespace Microsoft.SharePoint.WebPartPages
{
    public class WebPartPage : Page
    {
    }

    /// <summary>In design mode when the request asks for DisplayMode=Design.</summary>
    public class SPWebPartManager : WebPartManager
    {
        public override WebPartDisplayMode DisplayMode
        {
            get { return Context.Request.QueryString["DisplayMode"] == "Design" ? DesignDisplayMode : BrowseDisplayMode; }
        }
    }

    /// <summary>
    /// Derives from Control in this stub, unlike SharePoint's WebPartZone, which derives from
    /// ASP.NET's WebPartZone; this class does its own rendering, editing and keeping of settings.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class WebPartZone : Control, INamingContainer, IPostBackEventHandler
    {
        const string constEdit = "edit$";
        const string constOk = "ok";
        const string constCancel = "cancel";
        List<EditorPart> editorParts;
        string editing;

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
        public ITemplate ZoneTemplate { get; set; }

        IEnumerable<WebPart> WebParts { get { return Controls.OfType<WebPart>(); } }

        SPFile StoredPage
        {
            get
            {
                var item = SPContext.Current.Item as SPListItem;
                return item == null ? null : item.File;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }

        /// <summary>The zone's web parts with their kept settings, and the open tool pane.</summary>
        protected override void CreateChildControls()
        {
            if (ZoneTemplate != null) ZoneTemplate.InstantiateIn(this);
            SPFile page = StoredPage;
            foreach (WebPart part in WebParts)
            {
                Dictionary<string, object> settings;
                if (page != null && page.WebPartSettings.TryGetValue(part.ID, out settings))
                    foreach (var setting in settings) part.GetType().GetProperty(setting.Key).SetValue(part, setting.Value, null);
                CreatePartControls(part);
            }
            string open = Page.Request.Form[UniqueID + "$edit"];
            if (!string.IsNullOrEmpty(open)) OpenToolPane(open, false);
        }

        void OpenToolPane(string webPartId, bool sync)
        {
            WebPart part = WebParts.First(p => p.ID == webPartId);
            editing = webPartId;
            editorParts = ((IWebEditable)part).CreateEditorParts().Cast<EditorPart>().ToList();
            // Mono's EditorPart has no setters for these; its OnPreRender wants a zone.
            FieldInfo webPartToEdit = typeof(EditorPart).GetField("webPartToEdit", BindingFlags.Instance | BindingFlags.NonPublic);
            FieldInfo zone = typeof(EditorPart).GetField("zone", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (EditorPart editorPart in editorParts)
            {
                webPartToEdit.SetValue(editorPart, part);
                zone.SetValue(editorPart, this);
                Controls.Add(editorPart);
                CreatePartControls(editorPart);
                if (sync) editorPart.SyncChanges();
            }
        }

        /// <summary>
        /// Mono's Part keeps the controls that a part creates in a collection of its own, which the
        /// page never walks: they move into the part's control tree.
        /// </summary>
        static void CreatePartControls(Part part)
        {
            typeof(Control).GetMethod("EnsureChildControls", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(part, null);
            foreach (Control child in part.Controls.Cast<Control>().ToList())
            {
                part.Controls.Remove(child);
                ((Control)part).Controls.Add(child);
            }
        }

        void CloseToolPane()
        {
            if (editorParts != null) editorParts.ForEach(p => Controls.Remove(p));
            editorParts = null;
            editing = null;
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument.StartsWith(constEdit))
            {
                CloseToolPane();
                OpenToolPane(eventArgument.Substring(constEdit.Length), true);
            }
            else if (eventArgument == constOk && editorParts != null)
            {
                editorParts.ForEach(p => p.ApplyChanges());
                Keep(WebParts.First(p => p.ID == editing));
                Page.Response.Redirect(Page.Request.RawUrl);
            }
            else if (eventArgument == constCancel)
            {
                CloseToolPane();
            }
        }

        /// <summary>Keeps the web part's [Personalizable] properties with the stored page.</summary>
        void Keep(WebPart part)
        {
            SPFile page = StoredPage;
            if (page == null) return;
            page.WebPartSettings[part.ID] = part.GetType().GetProperties()
                .Where(p => p.IsDefined(typeof(PersonalizableAttribute), true) && p.CanWrite)
                .ToDictionary(p => p.Name, p => p.GetValue(part, null));
        }

        protected override void Render(HtmlTextWriter writer)
        {
            WebPartManager manager = WebPartManager.GetCurrentWebPartManager(Page);
            bool design = manager != null && manager.DisplayMode == WebPartManager.DesignDisplayMode;
            writer.Write("<div class=\"ms-webpartzone\" id=\"{0}\">", ClientID);
            foreach (WebPart part in WebParts)
            {
                writer.Write("<div class=\"ms-webpart\">");
                if (design && part is IWebEditable)
                    writer.Write("<a class=\"ms-webpart-edit\" href=\"{0}\">Edit</a>", Page.ClientScript.GetPostBackClientHyperlink(this, constEdit + part.ID));
                part.RenderControl(writer);
                writer.Write("</div>");
            }
            writer.Write("</div>");
            if (editorParts == null) return;
            writer.Write("<div class=\"ms-ToolPaneOuter\"><input type=\"hidden\" name=\"{0}$edit\" value=\"{1}\" />", UniqueID, HttpUtility.HtmlAttributeEncode(editing));
            editorParts.ForEach(p => p.RenderControl(writer));
            writer.Write("<input type=\"button\" value=\"OK\" onclick=\"{0}\" /><input type=\"button\" value=\"Cancel\" onclick=\"{1}\" /></div>",
                Page.ClientScript.GetPostBackEventReference(this, constOk), Page.ClientScript.GetPostBackEventReference(this, constCancel));
        }
    }
}

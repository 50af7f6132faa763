namespace Evsarex.Sharepoint.Publishing.Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class FenbeVo {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FenbeVo() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evsarex.Sharepoint.Publishing.Resources.FenbeVo", typeof(FenbeVo).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string addNewTitle {
            get {
                return ResourceManager.GetString("addNewTitle", resourceCulture);
            }
        }

        internal static string alertMsg {
            get {
                return ResourceManager.GetString("alertMsg", resourceCulture);
            }
        }

        internal static string alertMsg1 {
            get {
                return ResourceManager.GetString("alertMsg1", resourceCulture);
            }
        }

        internal static string alertMsg2 {
            get {
                return ResourceManager.GetString("alertMsg2", resourceCulture);
            }
        }

        internal static string alertMsg3 {
            get {
                return ResourceManager.GetString("alertMsg3", resourceCulture);
            }
        }

        internal static string alternateCSSuRL {
            get {
                return ResourceManager.GetString("alternateCSSuRL", resourceCulture);
            }
        }

        internal static string alternateCSSuRLDescription {
            get {
                return ResourceManager.GetString("alternateCSSuRLDescription", resourceCulture);
            }
        }

        internal static string article {
            get {
                return ResourceManager.GetString("article", resourceCulture);
            }
        }

        internal static string articleDescription {
            get {
                return ResourceManager.GetString("articleDescription", resourceCulture);
            }
        }

        internal static string associatedContentType {
            get {
                return ResourceManager.GetString("associatedContentType", resourceCulture);
            }
        }

        internal static string author {
            get {
                return ResourceManager.GetString("author", resourceCulture);
            }
        }

        internal static string body {
            get {
                return ResourceManager.GetString("body", resourceCulture);
            }
        }

        internal static string browse {
            get {
                return ResourceManager.GetString("browse", resourceCulture);
            }
        }

        internal static string cancel {
            get {
                return ResourceManager.GetString("cancel", resourceCulture);
            }
        }

        internal static string changeMasterPage {
            get {
                return ResourceManager.GetString("changeMasterPage", resourceCulture);
            }
        }

        internal static string changeWelcomePage {
            get {
                return ResourceManager.GetString("changeWelcomePage", resourceCulture);
            }
        }

        internal static string contact {
            get {
                return ResourceManager.GetString("contact", resourceCulture);
            }
        }

        internal static string contentTypeGroup {
            get {
                return ResourceManager.GetString("contentTypeGroup", resourceCulture);
            }
        }

        internal static string contentTypeName {
            get {
                return ResourceManager.GetString("contentTypeName", resourceCulture);
            }
        }

        internal static string create {
            get {
                return ResourceManager.GetString("create", resourceCulture);
            }
        }

        internal static string createNewSiteContentType {
            get {
                return ResourceManager.GetString("createNewSiteContentType", resourceCulture);
            }
        }

        internal static string createPage {
            get {
                return ResourceManager.GetString("createPage", resourceCulture);
            }
        }

        internal static string createPageDescription {
            get {
                return ResourceManager.GetString("createPageDescription", resourceCulture);
            }
        }

        internal static string date {
            get {
                return ResourceManager.GetString("date", resourceCulture);
            }
        }

        internal static string delete {
            get {
                return ResourceManager.GetString("delete", resourceCulture);
            }
        }

        internal static string descrip {
            get {
                return ResourceManager.GetString("descrip", resourceCulture);
            }
        }

        internal static string down {
            get {
                return ResourceManager.GetString("down", resourceCulture);
            }
        }

        internal static string edit {
            get {
                return ResourceManager.GetString("edit", resourceCulture);
            }
        }

        internal static string enterPageDetails {
            get {
                return ResourceManager.GetString("enterPageDetails", resourceCulture);
            }
        }

        internal static string groupName {
            get {
                return ResourceManager.GetString("groupName", resourceCulture);
            }
        }

        internal static string hiddenPage {
            get {
                return ResourceManager.GetString("hiddenPage", resourceCulture);
            }
        }

        internal static string image {
            get {
                return ResourceManager.GetString("image", resourceCulture);
            }
        }

        internal static string masterPageTitle {
            get {
                return ResourceManager.GetString("masterPageTitle", resourceCulture);
            }
        }

        internal static string evsarexPublishingDescription {
            get {
                return ResourceManager.GetString("evsarexPublishingDescription", resourceCulture);
            }
        }

        internal static string evsarexPublishingGroup {
            get {
                return ResourceManager.GetString("evsarexPublishingGroup", resourceCulture);
            }
        }

        internal static string navDescription {
            get {
                return ResourceManager.GetString("navDescription", resourceCulture);
            }
        }

        internal static string navigation {
            get {
                return ResourceManager.GetString("navigation", resourceCulture);
            }
        }

        internal static string navigationTitle {
            get {
                return ResourceManager.GetString("navigationTitle", resourceCulture);
            }
        }

        internal static string newPageLayout {
            get {
                return ResourceManager.GetString("newPageLayout", resourceCulture);
            }
        }

        internal static string newPageLayoutDescription {
            get {
                return ResourceManager.GetString("newPageLayoutDescription", resourceCulture);
            }
        }

        internal static string ok {
            get {
                return ResourceManager.GetString("ok", resourceCulture);
            }
        }

        internal static string pageLayout {
            get {
                return ResourceManager.GetString("pageLayout", resourceCulture);
            }
        }

        internal static string pageLayoutDescript {
            get {
                return ResourceManager.GetString("pageLayoutDescript", resourceCulture);
            }
        }

        internal static string pageLayoutDescription {
            get {
                return ResourceManager.GetString("pageLayoutDescription", resourceCulture);
            }
        }

        internal static string pageLayoutDetails {
            get {
                return ResourceManager.GetString("pageLayoutDetails", resourceCulture);
            }
        }

        internal static string pageLayoutTitle {
            get {
                return ResourceManager.GetString("pageLayoutTitle", resourceCulture);
            }
        }

        internal static string pages {
            get {
                return ResourceManager.GetString("pages", resourceCulture);
            }
        }

        internal static string pageTitleandDescription {
            get {
                return ResourceManager.GetString("pageTitleandDescription", resourceCulture);
            }
        }

        internal static string previewImage {
            get {
                return ResourceManager.GetString("previewImage", resourceCulture);
            }
        }

        internal static string save {
            get {
                return ResourceManager.GetString("save", resourceCulture);
            }
        }

        internal static string selectPageLayout {
            get {
                return ResourceManager.GetString("selectPageLayout", resourceCulture);
            }
        }

        internal static string siteMasterPage {
            get {
                return ResourceManager.GetString("siteMasterPage", resourceCulture);
            }
        }

        internal static string siteMasterPageDescription {
            get {
                return ResourceManager.GetString("siteMasterPageDescription", resourceCulture);
            }
        }

        internal static string titel {
            get {
                return ResourceManager.GetString("titel", resourceCulture);
            }
        }

        internal static string title {
            get {
                return ResourceManager.GetString("title", resourceCulture);
            }
        }

        internal static string up {
            get {
                return ResourceManager.GetString("up", resourceCulture);
            }
        }

        internal static string url {
            get {
                return ResourceManager.GetString("url", resourceCulture);
            }
        }

        internal static string uRLName {
            get {
                return ResourceManager.GetString("uRLName", resourceCulture);
            }
        }

        internal static string urlPicker {
            get {
                return ResourceManager.GetString("urlPicker", resourceCulture);
            }
        }

        internal static string user {
            get {
                return ResourceManager.GetString("user", resourceCulture);
            }
        }

        internal static string webPartPageDescription {
            get {
                return ResourceManager.GetString("webPartPageDescription", resourceCulture);
            }
        }

        internal static string welcome {
            get {
                return ResourceManager.GetString("welcome", resourceCulture);
            }
        }

        internal static string welcomeDescription {
            get {
                return ResourceManager.GetString("welcomeDescription", resourceCulture);
            }
        }

        internal static string welcomePageDescription {
            get {
                return ResourceManager.GetString("welcomePageDescription", resourceCulture);
            }
        }

        internal static string welcomePageTitle {
            get {
                return ResourceManager.GetString("welcomePageTitle", resourceCulture);
            }
        }

        internal static string welkom {
            get {
                return ResourceManager.GetString("welkom", resourceCulture);
            }
        }
    }
}

namespace Tests
{
    /// <summary>The site with the feature active on its root web and a page layout for articles.</summary>
    public class PublishingSite : Site
    {
        public const string constArticle = "0x010100210E5956F892498BAC591E526ADC5044";
        public const string constNewPageLayout = "/_layouts/Evsarex.Sharepoint.Publishing/NewPageLayout.aspx?Source=%2FPages%2Fdefault.aspx";
        public const string constPrefix = "ctl00$PlaceHolderMain$";

        public PublishingSite()
        {
            ToggleFeature("");
            Click(Get(constNewPageLayout), constPrefix + "btnOk", constPrefix + "ddlContentName", constArticle,
                constPrefix + "tbxUrlName", "NewsLayout", constPrefix + "tbxTitle", "News layout", constPrefix + "tbxDesc", "For news");
        }

        /// <summary>CreatePage.aspx for a page content type of the Pages list whose parent is the article type.</summary>
        public string CreatePageUrl(bool withList)
        {
            return "/_layouts/Evsarex.Sharepoint.Publishing/CreatePage.aspx?" + (withList ? "List=" + ListId("", "Pages") + "&" : "")
                + "ContentTypeId=" + constArticle + "00AAAABBBBCCCCDDDDEEEEFFFF00001111";
        }

        /// <summary>Creates Pages/name.aspx from the page layout with that value in the list.</summary>
        public Page CreatePage(string layout, string name, string title)
        {
            return Click(Get(CreatePageUrl(true)), constPrefix + "btnCreatePage", constPrefix + "lstbxPageTemplatePicker", layout,
                constPrefix + "tbxPageUrlName", name, constPrefix + "tbxTitle", title, constPrefix + "tbxDescription", "About " + title);
        }
    }
}

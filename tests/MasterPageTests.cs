/*
 * Sets the root web's master page and alternate CSS through the change-master page. It checks that
 * the subsite keeps its own until it is told to inherit both from its parent, then resets the
 * root's CSS to the default.
 */
using Xunit;

namespace Tests
{
    public class MasterPageTests : IClassFixture<Site>
    {
        const string constPage = "/_layouts/Evsarex.Sharepoint.Publishing/ChangeMasterPage.aspx";
        const string constPrefix = "ctl00$PlaceHolderMain$";
        readonly Site site;

        public MasterPageTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void ChoosesTheMasterAndStyleSheetThatASubwebInherits()
        {
            Page page = site.Get(constPage);
            // The root web has no parent, and its inherit option is expected to be rendered
            // disabled.
            Assert.Contains("id=\"ctl00_PlaceHolderMain_rdbInheritMaster\" type=\"radio\" name=\"ctl00$PlaceHolderMain$master\" disabled=\"disabled\"", page.Html);
            Assert.Equal("default.master", page.Value(constPrefix + "ddlMasterPages"));
            Assert.Contains("<option value=\"minimal.master\">", page.Html);

            site.Click(page, constPrefix + "btnok", constPrefix + "ddlMasterPages", "minimal.master",
                constPrefix + "css", "rdbSelectCss", constPrefix + "tbxCssUrl", "/Style Library/site.css");

            Assert.Equal("minimal.master", site.Get(constPage).Value(constPrefix + "ddlMasterPages"));
            string home = site.Get("/default.aspx").Html;
            Assert.Contains("class=\"minimal-master\"", home);
            Assert.Contains("<link rel=\"stylesheet\" type=\"text/css\" href=\"/Style Library/site.css\" />", home);
            // The subsite still shows its default master, because changing the root does not reach
            // a subweb that has not been told to inherit.
            Assert.Contains("class=\"default-master\"", site.Get("/subsite/default.aspx").Html);

            site.Click(site.Get("/subsite" + constPage), constPrefix + "btnok", constPrefix + "master", "rdbInheritMaster", constPrefix + "css", "rdbAltParentCss");

            string subweb = site.Get("/subsite/default.aspx").Html;
            Assert.Contains("class=\"minimal-master\"", subweb);
            Assert.Contains("href=\"/Style Library/site.css\"", subweb);

            // Choosing the default CSS option on the root removes the alternate stylesheet link
            // from its home page.
            site.Click(site.Get(constPage), constPrefix + "btnok", constPrefix + "css", "rdbMSfDefaultCss");
            Assert.DoesNotContain("site.css", site.Get("/default.aspx").Html);
        }
    }
}

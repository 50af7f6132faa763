/*
 * Activates a feature on the root web and then on the subsite, checks the lists, master page,
 * welcome page redirect and page master it sets up, then toggles it on the subsite only and checks
 * that the subsite returns to its defaults. xUnit makes one Site per test class and shares it
 * among that class's tests, so state left by one test is seen by the others.
 */
using Xunit;

namespace Tests
{
    public class FeatureTests : IClassFixture<Site>
    {
        readonly Site site;

        public FeatureTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void ActivationSetsUpTheWebAndDeactivationUndoesIt()
        {
            const string constMasterPage = "/subsite/_layouts/Evsarex.Sharepoint.Publishing/ChangeMasterPage.aspx";
            Page before = site.Get("/subsite/_layouts/Evsarex.Sharepoint.Publishing/CreatePage.aspx");
            Assert.Equal("Basic Page Layout", before.Value("ctl00$PlaceHolderMain$lstbxPageTemplatePicker"));
            // Before activation the template picker holds a single option, the basic layout,
            // together with the note that no custom layout was found.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(before.Html, "<option"));
            Assert.Contains("(No custom layout page found. Default system layout pages loaded.)", before.Html);

            site.ToggleFeature("");
            site.ToggleFeature("/subsite");

            string lists = site.Get("/subsite/_layouts/viewlsts.aspx").Html;
            Assert.Contains(">Page Layouts</h3>", lists);
            Assert.Contains(">Pages</h3>", lists);
            Assert.Contains(">Evsarex Style Library</h3>", lists);
            Assert.Equal("evsarex.master", site.Get(constMasterPage).Value("ctl00$PlaceHolderMain$ddlMasterPages"));
            Assert.Equal(site.Url + "/subsite/Pages/default.aspx", site.Get("/subsite/").Location);
            Assert.Contains("class=\"evsarex-master\"", site.Get("/subsite/Pages/default.aspx").Html);

            // Only the subsite is toggled back; the root stays active, which is why the root's
            // Pages list still uses the evsarex master at the end.
            site.ToggleFeature("/subsite");

            Assert.DoesNotContain("Pages</h3>", site.Get("/subsite/_layouts/viewlsts.aspx").Html);
            Page masterPage = site.Get(constMasterPage);
            Assert.Equal("default.master", masterPage.Value("ctl00$PlaceHolderMain$ddlMasterPages"));
            Assert.DoesNotContain("evsarex.master", masterPage.Html);
            Assert.Equal(site.Url + "/subsite/default.aspx", site.Get("/subsite/").Location);
            Assert.Contains("class=\"evsarex-master\"", site.Get("/Pages/default.aspx").Html);
        }
    }
}

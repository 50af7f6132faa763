/*
 * Drives the top navigation page through adding, selecting, editing, moving and deleting nodes,
 * the inherit setting of a subsite, and the refusal of a link that is not a page of the site
 * unless it is marked external. Each change is checked on the navigation page and, where it
 * matters, in the menu rendered on the web's pages.
 */
using Xunit;

namespace Tests
{
    public class NavigationTests : IClassFixture<Site>
    {
        const string constPage = "/_layouts/Evsarex.Sharepoint.Publishing/Navigation.aspx";
        const string constPrefix = "ctl00$PlaceHolderMain$";
        readonly Site site;

        public NavigationTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Fills the title and url boxes, sets each named check box to on and clicks the add
        /// button; after Edit, the same button saves the selected node instead.
        /// </summary>
        Page Add(Page page, string title, string url, params string[] boxes)
        {
            var values = new System.Collections.Generic.List<string> { constPrefix + "tbxTitle", title, constPrefix + "tbxUrl", url };
            foreach (string box in boxes) values.AddRange(new[] { constPrefix + box, "on" });
            return site.Click(page, constPrefix + "btnAddTitle", values.ToArray());
        }

        [Fact]
        public void AddsEditsOrdersAndDeletesTheTopNavigationNodes()
        {
            Page page = Add(site.Get(constPage), "Home", "/default.aspx");
            // Selecting Home first makes Partner, which is added next, its child, and the menu
            // then shows it as a nested list with target _blank.
            page = site.Follow(page, "Home");
            page = Add(page, "Partner", "http://example.com/", "chBxExternalLink", "chBxNewWindow");
            Assert.Contains("sel|0_0&#39;)\">Partner<", page.Html);
            Assert.Contains("<a href=\"/default.aspx\">Home</a><ul class=\"s4-tn\"><li><a href=\"http://example.com/\" target=\"_blank\">Partner</a>", site.Get("/default.aspx").Html);

            page = site.Follow(site.Follow(page, "Partner"), "Edit");
            Assert.Equal("Partner", page.Value(constPrefix + "tbxTitle"));
            Assert.Contains("display:Block", page.Html);
            page = site.Click(page, constPrefix + "btnAddTitle", constPrefix + "tbxTitle", "Partners");
            Assert.Contains(">Partners<", page.Html);
            Assert.DoesNotContain(">Partner<", page.Html);

            page = site.Follow(Add(page, "Documents", "/Shared Documents"), "Documents");
            page = site.Follow(page, "Up");
            // Up moves the selected Documents node before Home and Down moves it back, as seen
            // from the order in which the titles appear in the html.
            Assert.True(page.Html.IndexOf(">Documents<") < page.Html.IndexOf(">Home<"));
            page = site.Follow(page, "Down");
            Assert.True(page.Html.IndexOf(">Home<") < page.Html.IndexOf(">Documents<"));

            Page deleted = site.Follow(page, "Delete");
            // Delete redirects to the bare navigation page, with nothing after its path.
            Assert.Equal(site.Url + constPage, deleted.Location);
            Assert.DoesNotContain(">Documents<", site.Get(constPage).Html);
        }

        [Fact]
        public void DeleteUpAndDownDoNothingWithoutASelectedNode()
        {
            Page page = site.Get(constPage);
            // With nothing selected, each of these links must still answer 200 rather than fail.
            foreach (string link in new[] { "Delete", "Up", "Down" })
                Assert.Equal(200, site.Follow(page, link).Status);
        }

        [Fact]
        public void ASubwebShowsItsParentsNodesWhileItInherits()
        {
            Page page = site.Get("/subsite" + constPage);
            Assert.Contains("name=\"ctl00$PlaceHolderMain$chBxInheritParent\" checked=\"checked\"", page.Html);
            // Unchecking inherit lets the subsite keep nodes of its own, so the node added next
            // shows up in the subsite's menu.
            page = site.PostBack(page, constPrefix + "chBxInheritParent", "", constPrefix + "chBxInheritParent", null);
            page = Add(page, "Subsite news", "/subsite/default.aspx");
            Assert.Contains(">Subsite news<", site.Get("/subsite/default.aspx").Html);

            // Checking inherit again hides the subsite's own node from both the navigation page
            // and the subsite's menu, and unchecking it once more shows that the node was kept.
            page = site.PostBack(page, constPrefix + "chBxInheritParent", "", constPrefix + "chBxInheritParent", "on");
            Assert.DoesNotContain(">Subsite news<", page.Html);
            Assert.DoesNotContain(">Subsite news<", site.Get("/subsite/default.aspx").Html);

            page = site.PostBack(page, constPrefix + "chBxInheritParent", "", constPrefix + "chBxInheritParent", null);
            Assert.Contains(">Subsite news<", page.Html);
        }

        [Fact]
        public void RefusesANodeThatIsNoPageOfTheSiteUnlessItIsExternal()
        {
            Page page = Add(site.Get(constPage), "Missing", "/nowhere.aspx");
            // A site url that does not exist is refused, with the error placed in a title
            // attribute and no node added; checking External link makes the same url accepted.
            Assert.Contains("title=\"Cannot open &quot;/nowhere.aspx&quot;: no such file or folder.\"", page.Html);
            Assert.DoesNotContain(">Missing<", page.Html);

            page = Add(page, "Missing", "/nowhere.aspx", "chBxExternalLink");
            Assert.Contains(">Missing<", page.Html);
            Assert.DoesNotContain("Cannot open", page.Html);
        }
    }
}

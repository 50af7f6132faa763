/*
 * Checks the new page layout page: it groups content types without hidden ones, shows the chosen
 * type's description, makes a layout on OK and nothing on Cancel. It then checks that page
 * creation offers the layouts with the one that matches preselected, and that a page name which is
 * not a legal file name is refused with status 500.
 */
using Xunit;

namespace Tests
{
    public class PageLayoutTests : IClassFixture<PublishingSite>
    {
        const string constPrefix = PublishingSite.constPrefix;
        readonly PublishingSite site;

        public PageLayoutTests(PublishingSite site)
        {
            this.site = site;
        }

        [Fact]
        public void MakesAPageLayoutForTheChosenContentType()
        {
            Page page = site.Get(PublishingSite.constNewPageLayout);
            // The group list starts on the publishing group, names Document Content Types only
            // once and shows no hidden group.
            Assert.Equal("Evsarex Publishing", page.Value(constPrefix + "ddlContentGroup"));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(page.Html, ">Document Content Types<"));
            Assert.DoesNotContain("_Hidden", page.Html);
            Assert.Contains(">A page for a news article or story.<", page.Html);

            // Each change of group or content type is an autopostback that refreshes the content
            // type list and the description shown.
            page = site.PostBack(page, constPrefix + "ddlContentGroup", "", constPrefix + "ddlContentGroup", "Document Content Types");
            Assert.Equal("0x0101", page.Value(constPrefix + "ddlContentName"));
            Assert.Contains(">Create a new document.<", page.Html);
            page = site.PostBack(page, constPrefix + "ddlContentGroup", "", constPrefix + "ddlContentGroup", "Evsarex Publishing");
            page = site.PostBack(page, constPrefix + "ddlContentName", "", constPrefix + "ddlContentName", "0x010100813EEDFBF6204055AA67A3B45EC8E64A");
            Assert.Contains(">A welcome page for a site.<", page.Html);

            // Cancel, even with a url name filled in, goes back to the Pages home; the lists page
            // is checked at the end for any trace of it.
            Page cancelled = site.Click(page, constPrefix + "btnCancl", constPrefix + "tbxUrlName", "Cancelled");
            Assert.Equal("/Pages/default.aspx", cancelled.Location);

            // OK makes a layout item with the given title, the description stored as Comments and
            // Page Layout as its content type.
            Page made = site.Click(page, constPrefix + "btnOk", constPrefix + "tbxUrlName", "WelcomeLayout",
                constPrefix + "tbxTitle", "Welcome layout", constPrefix + "tbxDesc", "For welcome pages");
            Assert.Equal("/Pages/default.aspx", made.Location);
            string form = site.ItemForm("", "Welcome layout").Html;
            Assert.Contains("<td>Comments</td><td>For welcome pages</td>", form);
            Assert.Contains("<td>ContentType</td><td>Page Layout</td>", form);
            Assert.DoesNotContain("Cancelled", site.Get("/_layouts/viewlsts.aspx").Html);
        }

        [Fact]
        public void TheItemFormShowsTheAssociatedContentTypeByName()
        {
            Assert.Contains("<td>Associated Content Type</td><td>Article Page</td>", site.ItemForm("", "News layout").Html);
        }

        [Fact]
        public void CreatesAPageFromTheLayoutOfItsContentType()
        {
            Page page = site.Get(site.CreatePageUrl(true));
            // The url built with true preselects the news layout tied to Article Page, and the
            // basic layout is offered as well.
            Assert.Contains("<option selected=\"selected\" value=\"PageLayouts/NewsLayout.aspx\">[Article Page] News layout</option>", page.Html);
            Assert.Contains("<option value=\"Basic Page Layout\">Basic Page Layout</option>", page.Html);

            Page created = site.CreatePage("PageLayouts/NewsLayout.aspx", "first-news", "First news");
            Assert.Equal(site.Url + "/Pages/first-news.aspx", created.Location);
            Page shown = site.Get("/Pages/first-news.aspx");
            Assert.Contains("class=\"evsarex-master\"", shown.Html);
            Assert.Equal("First news", shown.Title);
            string form = site.ItemForm("", "First news").Html;
            Assert.Contains("<td>ContentType</td><td>Article Page</td>", form);
            // A page made from the news layout gets Article Page as its content type and a
            // Comments value of "About" followed by its title.
            Assert.Contains("<td>Comments</td><td>About First news</td>", form);

            Page basic = site.Click(site.Get(site.CreatePageUrl(false)), PublishingSite.constPrefix + "btnCreatePage",
                constPrefix + "lstbxPageTemplatePicker", "Basic Page Layout", constPrefix + "tbxPageUrlName", "basic", constPrefix + "tbxTitle", "Basic news");
            Assert.Equal(site.Url + "/Pages/basic.aspx", basic.Location);
            Assert.Contains("<td>ContentType</td><td>Basic Page Layout</td>", site.ItemForm("", "Basic news").Html);
        }

        [Fact]
        public void RefusesAPageNameThatIsNoFileName()
        {
            // A colon is not allowed in a file name, so creation fails with status 500 and the
            // title appears nowhere on the lists page.
            Page refused = site.CreatePage("Basic Page Layout", "bad:name", "Bad name");
            Assert.Equal(500, refused.Status);
            Assert.Contains("The page URL name contains characters that are not allowed in a file name.", refused.Html);
            Assert.DoesNotContain("Bad name", site.Get("/_layouts/viewlsts.aspx").Html);
        }
    }
}

/*
 * Tests the form that sets a web's welcome page. A saved value applies only to its own web, and
 * Cancel drops the typed value. Only the first test changes the root web and only the second uses
 * the subsite, so their order does not matter.
 */
using Xunit;

namespace Tests
{
    public class WelcomePageTests : IClassFixture<Site>
    {
        const string constPage = "/_layouts/Evsarex.Sharepoint.Publishing/ChangeWelcomePage.aspx";
        const string constBox = "ctl00$PlaceHolderMain$tbxWelcomePageUrl";
        readonly Site site;

        public WelcomePageTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void SetsTheWelcomePageOfEachWebOnItsOwn()
        {
            Page page = site.Get(constPage);
            Assert.Contains("Welcome page URL:", page.Html);
            Assert.Equal("default.aspx", page.Value(constBox));

            // A successful save answers 200 instead of redirecting.
            Assert.Equal(200, site.Click(page, "ctl00$PlaceHolderMain$btnOk", constBox, "Pages/home.aspx").Status);

            Assert.Equal("Pages/home.aspx", site.Get(constPage).Value(constBox));
            Assert.Equal("default.aspx", site.Get("/subsite" + constPage).Value(constBox));
            // Requests for the root now redirect to the new welcome page.
            Assert.Equal(site.Url + "/Pages/home.aspx", site.Get("/").Location);
        }

        [Fact]
        public void CancelGoesToTheHomeOfTheWeb()
        {
            Page page = site.Get("/subsite" + constPage);
            Page cancelled = site.Click(page, "ctl00$PlaceHolderMain$btnCancel", constBox, "Pages/other.aspx");

            // Cancel redirects to the subsite's root URL, ending in a slash.
            Assert.Equal(site.Url + "/subsite/", cancelled.Location);
            Assert.Equal("default.aspx", site.Get("/subsite" + constPage).Value(constBox));
        }
    }
}

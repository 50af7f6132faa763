/*
 * Tests the search box and its editor part on a site where the publishing fixture has turned on
 * the feature and added a "News layout" page layout. Search finds the search box's field name and
 * its image button's name in the page HTML, then posts the typed query back; SearchEditorTests
 * reuses it. Each test class gets its own PublishingSite, which the tests of that class share, so
 * pages made and editor settings saved in one test stay for the others.
 */
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Tests
{
    public class SearchTests : IClassFixture<PublishingSite>
    {
        readonly PublishingSite site;

        public SearchTests(PublishingSite site)
        {
            this.site = site;
        }

        /// <summary>Types the query into the search box of the page and clicks its image button.</summary>
        public static Page Search(Site site, Page page, string query)
        {
            // The pattern needs the name attribute to come just before class="ms-searchbox"; if
            // nothing matches, Groups[1].Value is an empty string.
            string box = Regex.Match(page.Html, "name=\"([^\"]*)\" class=\"ms-searchbox\"").Groups[1].Value;
            string button = Regex.Match(page.Html, "type=\"image\" name=\"([^\"]*)\"").Groups[1].Value;
            // FormFields leaves out image inputs, so the click is added by hand: an image button
            // posts name.x and name.y coordinates, here 5 and 5.
            return site.PostBack(page, "", "", box, query, button + ".x", "5", button + ".y", "5");
        }

        [Fact]
        public void TheSearchBoxSendsTheQueryWithTheSiteCollectionScope()
        {
            Page page = site.Get("/Pages/default.aspx");
            Assert.Contains("src=\"/EvsarexStyleLibrary/mc/mcimages/srch_btn.png\"", page.Html);

            Page searched = Search(site, page, "news");
            Assert.Equal("/Pages/default.aspx?k=news&u=" + HttpUtility.UrlEncode(site.Url), searched.Location);
            // The results page shows the query again in the search box.
            Assert.Contains("value=\"news\" name=", site.Get(searched.Location).Html);
        }

        [Fact]
        public void TheResultsListTheItemsWhoseTitleHasTheQuery()
        {
            // Only the first title contains "news", so the second page shows that non-matching
            // items are left out.
            site.CreatePage("PageLayouts/NewsLayout.aspx", "first-news", "First news");
            site.CreatePage("PageLayouts/NewsLayout.aspx", "sports", "Sports");
            string scope = "&u=" + HttpUtility.UrlEncode(site.Url);

            string results = site.Get("/Pages/default.aspx?k=news" + scope).Html;
            Assert.Contains("<li><a href=\"" + site.Url + "/Pages/first-news.aspx\">First news</a></li>", results);
            // The fixture's page layout has "news" in its title, so it is found too.
            Assert.Contains(">News layout</a>", results);
            Assert.DoesNotContain(">Sports</a>", results);
            Assert.Contains("No results matching your search were found.", site.Get("/Pages/default.aspx?k=nowhere" + scope).Html);
            // With an empty k, no markup with the srch- class prefix is rendered.
            Assert.DoesNotContain("srch-", site.Get("/Pages/default.aspx?k=" + scope).Html);
        }
    }

    public class SearchEditorTests : IClassFixture<PublishingSite>
    {
        /// <summary>
        /// Opens the home page in edit mode so that the web part's editor can be reached.
        /// </summary>
        const string constDesign = "/Pages/default.aspx?ControlMode=Edit&DisplayMode=Design";
        readonly PublishingSite site;

        public SearchEditorTests(PublishingSite site)
        {
            this.site = site;
        }

        /// <summary>The name of the editor part's field that follows the given label.</summary>
        static string Field(Page page, string label)
        {
            // With Singleline, the lazy .*? takes the first name attribute after the label, even
            // if it comes after other markup.
            return Regex.Match(page.Html, "<span[^>]*>" + label + "</span>.*?name=\"([^\"]*)\"", RegexOptions.Singleline).Groups[1].Value;
        }

        Page ChooseScope(Page editor, string scope)
        {
            // Uses the Scope field as the event target, as a drop-down list with autopostback does
            // when its choice changes.
            return site.PostBack(editor, Field(editor, "Scope"), "", Field(editor, "Scope"), scope);
        }

        [Fact]
        public void TheEditorPartKeepsALibraryScopeAndImage()
        {
            Page editor = site.Follow(site.Get(constDesign), "Edit");
            // Checks that the fields come in this order: results URL text box, Scope, Choose item,
            // then Image URL.
            Assert.Matches("(?s)Search results URL</span></div><div class=\"UserSectionBody\"><div class=\"UserControlGroup\"><input.*Scope</span>.*Choose item</span>.*Image URL</span>", editor.Html);
            Assert.Contains("<span class=\"aspNetDisabled\">Choose item</span>", editor.Html);

            editor = ChooseScope(editor, "List or library");
            Assert.Contains("<span>Choose item</span>", editor.Html);
            Assert.Contains("<option value=\"" + site.Url + "/Pages\">Pages</option>", editor.Html);
            // Targeting the zone with the argument "ok" applies the editor part's values and
            // closes it.
            Page applied = site.PostBack(editor, "ctl00$PlaceHolderMain$SearchZone", "ok", Field(editor, "Choose item"), site.Url + "/Pages",
                Field(editor, "Image URL"), "/EvsarexStyleLibrary/mc/mcimages/srch_btn.png?v=2");
            Assert.Equal(constDesign, applied.Location);

            editor = site.Follow(site.Get(constDesign), "Edit");
            Assert.Equal("List or library", editor.Value(Field(editor, "Scope")));
            Assert.Equal(site.Url + "/Pages", editor.Value(Field(editor, "Choose item")));
            Assert.Equal("/EvsarexStyleLibrary/mc/mcimages/srch_btn.png?v=2", editor.Value(Field(editor, "Image URL")));

            Page page = site.Get("/Pages/default.aspx");
            Assert.Contains("src=\"/EvsarexStyleLibrary/mc/mcimages/srch_btn.png?v=2\"", page.Html);
            string location = SearchTests.Search(site, page, "news").Location;
            Assert.EndsWith("&u=" + HttpUtility.UrlEncode(site.Url + "/Pages"), location);
            // The layout called "News layout" is expected to be outside the Pages library, so a
            // search limited to Pages does not list it.
            Assert.DoesNotContain(">News layout</a>", site.Get(location).Html);
        }

        [Fact]
        public void TheSiteScopeNeedsNoItemAndSearchesOnTheResultsPage()
        {
            // ToggleFeature switches the feature each time it is called, so here it turns it on
            // for the subsite.
            site.ToggleFeature("/subsite");
            // The subsite's editor offers its own Pages library, not the root's.
            Page subweb = ChooseScope(site.Follow(site.Get("/subsite" + constDesign), "Edit"), "List or library");
            Assert.Contains("<option value=\"" + site.Url + "/subsite/Pages\">Pages</option>", subweb.Html);
            Page editor = ChooseScope(site.Follow(site.Get(constDesign), "Edit"), "List or library");
            // Choosing the site URL as the scope disables the item chooser again.
            editor = ChooseScope(editor, site.Url);
            Assert.Contains("<span class=\"aspNetDisabled\">Choose item</span>", editor.Html);
            site.PostBack(editor, "ctl00$PlaceHolderMain$SearchZone", "ok", Field(editor, "Search results URL"), site.Url + "/subsite/Pages/default.aspx");

            // The search starts on the root home page, but the saved results URL sends it to the
            // subsite, still with the root site as scope.
            string location = SearchTests.Search(site, site.Get("/Pages/default.aspx"), "welcome").Location;
            Assert.Equal(site.Url + "/subsite/Pages/default.aspx?k=welcome&u=" + HttpUtility.UrlEncode(site.Url), location);
            Assert.Contains(">Welcome Page</a>", site.Get(location).Html);
        }
    }
}

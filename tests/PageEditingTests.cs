/*
 * Edits a publishing page's title in design mode and saves it through the ribbon's page state
 * buttons. It also checks that neither a plain view nor a postback outside design mode offers a
 * way to save. The first assertion of each test shows which control a button posts back to: ctl04
 * for save and stop, ctl02 for a plain save.
 */
using Xunit;

namespace Tests
{
    public class PageEditingTests : IClassFixture<PublishingSite>
    {
        const string constTitleBox = "ctl00$PlaceHolderMain$PageEditTitle_Default$ctl00$TextField";
        const string constDesign = "?ControlMode=Edit&DisplayMode=Design";
        readonly PublishingSite site;

        public PageEditingTests(PublishingSite site)
        {
            this.site = site;
        }

        [Fact]
        public void SavesTheEditedTitleFromTheRibbon()
        {
            site.CreatePage("PageLayouts/NewsLayout.aspx", "saved", "Saved news");
            Page plain = site.Get("/Pages/saved.aspx");
            Assert.Contains("Saved news", plain.Html);
            // Outside design mode the ribbon renders no buttons, and the title is shown as text
            // instead of in a box.
            Assert.DoesNotContain("PageStateGroupSaveAndStop", plain.Html);
            Assert.Null(plain.Value(constTitleBox));

            Page design = site.Get("/Pages/saved.aspx" + constDesign);
            Assert.Equal("Saved news", design.Value(constTitleBox));
            Assert.Contains("name=\"PageStateGroupSaveAndStop\" value=\"PageStateGroupSaveAndStop\" onclick=\"SP.Ribbon.PageState.PageStateHandler.ignoreNextUnload = true;__doPostBack(&#39;ctl04&#39;,&#39;&#39;)\"", design.Html);

            Page saved = site.PostBack(design, "ctl04", "", constTitleBox, "Saved news, edited");
            // Save and stop sends the browser to the page without the design query string.
            Assert.Equal("/Pages/saved.aspx", saved.Location);
            Assert.Equal("Saved news, edited", site.Get("/Pages/saved.aspx").Title);
            Assert.Contains("<td>Title</td><td>Saved news, edited</td>", site.ItemForm("", "Saved news, edited").Html);
        }

        [Fact]
        public void KeepsEditingAfterASave()
        {
            site.CreatePage("PageLayouts/NewsLayout.aspx", "kept", "Kept news");
            Page design = site.Get("/Pages/kept.aspx" + constDesign);
            Assert.Contains("onclick=\"__doPostBack(&#39;ctl02&#39;,&#39;&#39;)\"", design.Html);

            Page saved = site.PostBack(design, "ctl02", "", constTitleBox, "Kept news, edited");
            // A plain save keeps the design query, so the page opens again in edit mode with the
            // saved title in its box.
            Assert.Equal("/Pages/kept.aspx" + constDesign, saved.Location);
            Assert.Equal("Kept news, edited", site.Get(saved.Location).Value(constTitleBox));
        }

        [Fact]
        public void APostbackOutsideDesignModeSavesNothing()
        {
            site.CreatePage("PageLayouts/NewsLayout.aspx", "browsed", "Browsed news");
            // Without DisplayMode=Design, the same postback to ctl04 must leave the title
            // unchanged.
            site.PostBack(site.Get("/Pages/browsed.aspx"), "ctl04", "", constTitleBox, "Changed");
            Assert.Equal("Browsed news", site.Get("/Pages/browsed.aspx").Title);
        }
    }
}

/*
 * Tests the URL picker dialog on a plain site without the publishing feature. Tree nodes are
 * postback links that are clicked by their text. The chosen item's web-relative URL shows in the
 * text box, and OK or Cancel returns a script that closes the dialog.
 */
using Xunit;

namespace Tests
{
    public class UrlPickerTests : IClassFixture<Site>
    {
        const string constPage = "/_layouts/Evsarex.Sharepoint.Publishing/UrlPicker.aspx";
        const string constBox = "ctl00$PlaceHolderMain$tbxUrl";
        readonly Site site;

        public UrlPickerTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void PicksAFileOfALibraryAndReturnsItsUrl()
        {
            Page page = site.Get(constPage);
            Assert.Equal("default.aspx", page.Value(constBox));
            // The raw HTML encodes the quotes in the node links as &#39;; Follow decodes them
            // before matching.
            Assert.Contains("sel|0&#39;)\">Home<", page.Html);
            Assert.Contains("sel|0_1&#39;)\">Shared Documents<", page.Html);

            page = site.Follow(page, "Shared Documents");
            Assert.Contains("trvMain&#39;,&#39;sel|0_0&#39;)\">Reports<", page.Html);
            // The library's Forms folder is not shown in the tree.
            Assert.DoesNotContain(">Forms<", page.Html);
            Assert.Contains("src=\"\\_layouts\\images\\ictxt.gif\"", page.Html);
            page = site.Follow(page, "Summary.txt");
            Assert.Equal("Shared Documents/Reports/Summary.txt", page.Value(constBox));

            // OK passes the text box value to the dialog's close call, and Cancel passes nothing.
            Assert.Equal("<script type=\"text/javascript\">window.frameElement.commonModalDialogClose(1,'Shared Documents/Reports/Summary.txt');</script>",
                site.Click(page, "ctl00$PlaceHolderMain$btnOk").Html);
            Assert.Equal("<script type=\"text/javascript\">window.frameElement.commonModalDialogClose();</script>",
                site.Click(page, "ctl00$PlaceHolderMain$btnCancel").Html);
        }

        [Fact]
        public void TheListNodeGivesTheUrlOfItsRootFolder()
        {
            // Posts a node selection straight to the tree instead of clicking a link by its text.
            Page page = site.PostBack(site.Follow(site.Get(constPage), "Master Page Gallery"), "ctl00$PlaceHolderMain$trvMain", "sel|0");
            Assert.Equal("_catalogs/masterpage", page.Value(constBox));
        }

        [Fact]
        public void AQuoteInTheUrlStaysInsideTheScriptString()
        {
            Page closed = site.Click(site.Get(constPage), "ctl00$PlaceHolderMain$btnOk", constBox, "it's \"here\"\\");
            // In the script string, a quote, a double quote and a backslash each get a backslash
            // in front: it's becomes it\'s and \ becomes \\.
            Assert.Equal("<script type=\"text/javascript\">window.frameElement.commonModalDialogClose(1,'it\\'s \\\"here\\\"\\\\');</script>", closed.Html);
        }
    }
}

/*
 * Static helpers that return fixed HTML fragments for editor sections.
 */
namespace Evsarex.Sharepoint.Publishing.WebParts
{
    public class EditorRender
    {
        public static string HeadDivStart()
        {
            return "<div class=\"UserSectionHead\">";
        }
        public static string DivEnd()
        {
            return "</div>";
        }
        /// <summary>
        /// Opens two nested divs, so it pairs with BodyDivEnd, while HeadDivStart pairs with
        /// DivEnd.
        /// </summary>
        public static string BodyDivStart()
        {
            return "<div class=\"UserSectionBody\"><div class=\"UserControlGroup\">";
        }
        public static string BodyDivEnd()
        {
            return "</div></div>";
        }
        public static string BottomLine()
        {
            return @"<div style=""width:100%"" class=""UserDottedLine"" ></div>";
        }
    }
}

// Stand-in for SharePoint 2010 (Microsoft.SharePoint.Utilities): redirects, the setup folder
// ("hive", here the site's hive/ folder), file name and script string rules.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace Microsoft.SharePoint.Utilities
{
    [Flags]
    public enum SPRedirectFlags
    {
        Default = 0,
        CheckUrl = 1,
        Static = 2,
        Trusted = 4,
        UseSource = 8
    }

    public static class SPUtility
    {
        /// <summary>
        /// Sends the browser to the url; with UseSource to the request's Source first; an empty
        /// url goes to the current web's home.
        /// </summary>
        public static bool Redirect(string url, SPRedirectFlags flags, HttpContext context)
        {
            string source = context.Request.QueryString["Source"];
            if ((flags & SPRedirectFlags.UseSource) != 0 && !string.IsNullOrEmpty(source))
                url = source;
            if (string.IsNullOrEmpty(url))
                url = SPContext.Current.Web.Url + "/";
            context.Response.Redirect(url);
            return true;
        }

        public static string GetGenericSetupPath(string subPath)
        {
            return Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "hive", subPath.Replace('\\', '/'));
        }
    }

    public static class SPUrlUtility
    {
        const string constIllegalCharacters = "~\"#%&*:<>?/\\{|}";

        public static bool IsLegalFileName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.IndexOfAny(constIllegalCharacters.ToCharArray()) < 0
                && !name.StartsWith(".") && !name.Contains("..");
        }
    }

    public static class SPHttpUtility
    {
        /// <summary>Escapes text so that it stays inside a quoted ECMAScript string literal.</summary>
        public static string EcmaScriptStringLiteralEncode(string value)
        {
            var encoded = new StringBuilder();
            foreach (char c in value ?? "")
            {
                if (c == '\\' || c == '\'' || c == '"') encoded.Append('\\').Append(c);
                else if (c < ' ' || c == '<' || c == '>' || c == '&') encoded.AppendFormat("\\u{0:x4}", (int)c);
                else encoded.Append(c);
            }
            return encoded.ToString();
        }
    }
}

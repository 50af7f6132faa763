using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

// Each host compiles the same site folder; Mono's ASP.NET keeps one compile folder for it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The site's host program on a free 127.0.0.1 port, and a browser's requests to it.</summary>
    public class Site : IDisposable
    {
        readonly Process host;
        readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false }) { Timeout = TimeSpan.FromMinutes(3) };

        public Site()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "out", "bin", "Host.exe"))) dir = Path.GetDirectoryName(dir);
            host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "out", "bin", "Host.exe") + "\" " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            Url = host.StandardOutput.ReadLine().TrimEnd('/');
        }

        /// <summary>http://127.0.0.1:port, no slash at the end.</summary>
        public string Url { get; private set; }

        public Page Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, Absolute(path)));
        }

        /// <summary>
        /// Posts the page's form back as a browser does: its fields with their current values,
        /// then the given ones (a clicked button, typed text), with __EVENTTARGET and __EVENTARGUMENT.
        /// </summary>
        public Page PostBack(Page page, string target, string argument, params string[] nameValues)
        {
            var fields = page.FormFields();
            fields["__EVENTTARGET"] = target;
            fields["__EVENTARGUMENT"] = argument;
            for (int i = 0; i < nameValues.Length; i += 2) fields[nameValues[i]] = nameValues[i + 1];
            string action = WebUtility.HtmlDecode(Regex.Match(page.Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(page.Url), action))
            {
                Content = new FormUrlEncodedContent(fields.Where(f => f.Value != null))
            });
        }

        /// <summary>Posts back with a click on the submit button of that name.</summary>
        public Page Click(Page page, string button, params string[] nameValues)
        {
            return PostBack(page, "", "", nameValues.Concat(new[] { button, page.Value(button) }).ToArray());
        }

        /// <summary>Clicks the postback link (a link button, a tree node) whose text is given.</summary>
        public Page Follow(Page page, string linkText)
        {
            Match link = Regex.Match(WebUtility.HtmlDecode(page.Html), "__doPostBack\\('([^']*)','([^']*)'\\)\"[^>]*>" + Regex.Escape(linkText) + "<");
            Assert.True(link.Success, "no link " + linkText);
            return PostBack(page, link.Groups[1].Value, link.Groups[2].Value);
        }

        /// <summary>Activates, or deactivates, the feature on the web ("" or "/subsite").</summary>
        public Page ToggleFeature(string web)
        {
            return Click(Get(web + "/_layouts/ManageFeatures.aspx"), "ctl00$PlaceHolderMain$features$ctl00$ctl00");
        }

        /// <summary>The id of the web's list with that title, from the All Site Content page.</summary>
        public string ListId(string web, string title)
        {
            return Regex.Match(Get(web + "/_layouts/viewlsts.aspx").Html, "id=\"([^\"]*)\">" + title + "<").Groups[1].Value;
        }

        /// <summary>The list item form of the web's item with that title.</summary>
        public Page ItemForm(string web, string title)
        {
            Match link = Regex.Match(Get(web + "/_layouts/viewlsts.aspx").Html, "href=\"(listform.aspx[^\"]*)\">" + title + "<");
            return Get(web + "/_layouts/" + WebUtility.HtmlDecode(link.Groups[1].Value));
        }

        Uri Absolute(string path)
        {
            return new Uri(path.StartsWith("http") ? path : Url + path);
        }

        Page Send(HttpRequestMessage request)
        {
            HttpResponseMessage response = client.SendAsync(request).Result;
            return new Page
            {
                Url = request.RequestUri.ToString(),
                Status = (int)response.StatusCode,
                Location = response.Headers.Location == null ? null : response.Headers.Location.OriginalString,
                Html = response.Content.ReadAsStringAsync().Result
            };
        }

        public void Dispose()
        {
            if (!host.HasExited) host.Kill();
            host.Dispose();
        }
    }

    public class Page
    {
        public string Url;
        public int Status;
        public string Location;
        public string Html;

        /// <summary>The text of the page's title.</summary>
        public string Title
        {
            get { return WebUtility.HtmlDecode(Regex.Match(Html, "<title>(.*?)</title>", RegexOptions.Singleline).Groups[1].Value.Trim()); }
        }

        /// <summary>The value of the form field with that name: a text box's text, a list's selected value.</summary>
        public string Value(string name)
        {
            string value;
            return FormFields(true).TryGetValue(name, out value) ? value : null;
        }

        /// <summary>What a browser would post of the form, but for the buttons unless asked.</summary>
        public Dictionary<string, string> FormFields(bool buttons = false)
        {
            var fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
            {
                string type = Attribute(input.Value, "type") ?? "text", name = Attribute(input.Value, "name");
                if (name == null || (!buttons && (type == "submit" || type == "button" || type == "image"))) continue;
                if ((type == "checkbox" || type == "radio") && !input.Value.Contains("checked")) continue;
                fields[name] = Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match select in Regex.Matches(Html, "<select[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(select.Groups[1].Value, "<option[^>]*>").Cast<Match>().Select(o => o.Value).ToList();
                string chosen = options.FirstOrDefault(o => o.Contains("selected")) ?? options.FirstOrDefault();
                if (chosen != null) fields[Attribute(select.Value, "name")] = Attribute(chosen, "value");
            }
            return fields;
        }

        static string Attribute(string tag, string name)
        {
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }
    }
}

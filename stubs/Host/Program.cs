// Stand-in for the SharePoint 2010 web front end: an HttpListener on 127.0.0.1 that hands each
// request, with its method, headers and body, to ASP.NET (Mono's System.Web) hosting the site
// folder that holds this program's bin/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Hosting;

namespace Host
{
    public static class Program
    {
        const int constDefaultPort = 8080;

        /// <summary>Usage: Host.exe [port]; the port may also come from the PORT variable.</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0])
                : int.Parse(Environment.GetEnvironmentVariable("PORT") ?? constDefaultPort.ToString());
            string site = Path.GetDirectoryName(Path.GetDirectoryName(typeof(Program).Assembly.Location));
            var application = (Application)ApplicationHost.CreateApplicationHost(typeof(Application), "/", site);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    var body = new MemoryStream();
                    context.Request.InputStream.CopyTo(body);
                    Reply reply = application.Process(context.Request.HttpMethod, context.Request.RawUrl, port,
                        context.Request.Headers.AllKeys.Select(k => new[] { k, context.Request.Headers[k] }).ToArray(), body.ToArray());
                    context.Response.StatusCode = reply.Status;
                    foreach (string[] header in reply.Headers)
                        if (header[0] != "Content-Length" && header[0] != "Transfer-Encoding" && header[0] != "Connection")
                            context.Response.AddHeader(header[0], header[1]);
                    context.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
                context.Response.Close();
            }
        }
    }

    [Serializable]
    public class Reply
    {
        public int Status = 200;
        public List<string[]> Headers = new List<string[]>();
        public byte[] Body;
    }

    /// <summary>Lives in the site's application domain and runs each request through ASP.NET.</summary>
    public class Application : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public Reply Process(string method, string rawUrl, int port, string[][] headers, byte[] body)
        {
            var request = new WorkerRequest(method, rawUrl, port, headers, body);
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne();
            request.Reply.Body = request.Output.ToArray();
            return request.Reply;
        }
    }

    class WorkerRequest : SimpleWorkerRequest
    {
        readonly string method, path, query, rawUrl;
        readonly int port;
        readonly string[][] headers;
        readonly byte[] body;
        public readonly Reply Reply = new Reply();
        public readonly MemoryStream Output = new MemoryStream();
        public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

        public WorkerRequest(string method, string rawUrl, int port, string[][] headers, byte[] body)
            : base(rawUrl.Split('?')[0].TrimStart('/'), rawUrl.Contains("?") ? rawUrl.Substring(rawUrl.IndexOf('?') + 1) : "", TextWriter.Null)
        {
            this.method = method;
            this.rawUrl = rawUrl;
            path = rawUrl.Split('?')[0];
            query = rawUrl.Contains("?") ? rawUrl.Substring(rawUrl.IndexOf('?') + 1) : "";
            this.port = port;
            this.headers = headers;
            this.body = body;
        }

        public override string GetHttpVerbName() { return method; }
        public override string GetUriPath() { return HttpUtility.UrlDecode(path); }
        public override string GetQueryString() { return query; }
        public override string GetRawUrl() { return rawUrl; }
        public override string GetFilePath() { return GetUriPath(); }
        /// <summary>
        /// Path info is always empty and the file path is the whole decoded path, so
        /// /page.aspx/more is not split into a page and its path info, unlike ASP.NET under IIS.
        /// </summary>
        public override string GetPathInfo() { return ""; }
        public override string GetServerName() { return "127.0.0.1"; }
        public override int GetLocalPort() { return port; }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override byte[] GetPreloadedEntityBody() { return body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        /// <summary>
        /// Always reads nothing, since the whole body is handed over as preloaded through
        /// GetPreloadedEntityBody.
        /// </summary>
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override string GetKnownRequestHeader(int index)
        {
            return Header(GetKnownRequestHeaderName(index));
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return Header(name);
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return headers.Where(h => GetKnownRequestHeaderIndex(h[0]) < 0).ToArray();
        }

        string Header(string name)
        {
            return headers.Where(h => string.Equals(h[0], name, StringComparison.OrdinalIgnoreCase)).Select(h => h[1]).FirstOrDefault();
        }

        public override void SendStatus(int statusCode, string statusDescription) { Reply.Status = statusCode; }
        public override void SendKnownResponseHeader(int index, string value) { Reply.Headers.Add(new[] { GetKnownResponseHeaderName(index), value }); }
        public override void SendUnknownResponseHeader(string name, string value) { Reply.Headers.Add(new[] { name, value }); }
        public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                file.Position = offset;
                var buffer = new byte[length < 0 ? file.Length - offset : length];
                Output.Write(buffer, 0, file.Read(buffer, 0, buffer.Length));
            }
        }

        public override void EndOfRequest() { Done.Set(); }
    }
}

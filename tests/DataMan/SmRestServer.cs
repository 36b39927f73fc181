using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests.DataMan
{
    /// <summary>
    /// A loopback HTTP listener that plays the SM's REST API for one test: it records each request
    /// (method, path, headers, cookie, body) and answers from a handler the test gives.
    /// </summary>
    public sealed class SmRestServer : IDisposable
    {
        public class Request
        {
            public string Method;
            public string PathAndQuery;
            public WebHeaderCollection Headers;
            public string SessionCookie;
            public string Body;
        }

        private readonly HttpListener m_listener = new HttpListener();
        private readonly Thread m_thread;
        private readonly Func<Request, Tuple<int, string>> m_handler;

        public readonly BlockingCollection<Request> Requests = new BlockingCollection<Request>();
        public int Port { get; private set; }

        public SmRestServer(Func<Request, Tuple<int, string>> handler)
        {
            m_handler = handler;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            m_listener.Start();
            m_thread = new Thread(Serve) { IsBackground = true };
            m_thread.Start();
        }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = m_listener.GetContext(); }
                catch (Exception) { return; }

                Request req = new Request();
                req.Method = ctx.Request.HttpMethod;
                req.PathAndQuery = ctx.Request.Url.PathAndQuery;
                req.Headers = new WebHeaderCollection();
                req.Headers.Add(ctx.Request.Headers);
                Cookie cookie = ctx.Request.Cookies["Session_ID"];
                req.SessionCookie = cookie == null ? null : cookie.Value;
                using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    req.Body = reader.ReadToEnd();
                Requests.Add(req);

                Tuple<int, string> answer = m_handler(req);
                byte[] body = Encoding.UTF8.GetBytes(answer.Item2 ?? "");
                ctx.Response.StatusCode = answer.Item1;
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.OutputStream.Close();
            }
        }

        public void Dispose()
        {
            m_listener.Stop();
            m_listener.Close();
            m_thread.Join(2000);
        }
    }
}

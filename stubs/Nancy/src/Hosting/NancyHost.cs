// Stand-in for Nancy 1.x self hosting (Nancy.Hosting.Self), written because Nancy is not served.
// Serves HTTP through HttpListener; the bootstrapper and modules are found in the loaded assemblies.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace Nancy.Hosting.Self
{
    public class UrlReservations
    {
        /// <summary>Kept for the caller; HttpListener here needs no URL reservation made.</summary>
        public bool CreateAutomatically { get; set; }
    }

    public class HostConfiguration
    {
        public UrlReservations UrlReservations { get; set; }

        /// <summary>Kept for the caller; the host serves plain HTTP only.</summary>
        public bool EnableClientCertificates { get; set; }
    }

    public class NancyHost : IDisposable
    {
        private readonly NancyEngine engine;
        private readonly Uri[] baseUris;
        private HttpListener listener;

        public NancyHost(HostConfiguration configuration, params Uri[] baseUris)
        {
            // The configuration argument is never read, so neither URL reservations nor client
            // certificates change anything, unlike in Nancy's self host.
            this.baseUris = baseUris;
            engine = new NancyEngine();
        }

        public void Start()
        {
            listener = new HttpListener();
            foreach (var uri in baseUris)
            {
                string prefix = uri.ToString();
                // Prefixes are added as given; Nancy's self host by default rewrites localhost to
                // a wildcard host and so answers on every host name.
                listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            }
            listener.Start();
            var running = listener;
            new Thread(() => Listen(running)) { IsBackground = true, Name = "NancyHost" }.Start();
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Close();
            listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen(HttpListener running)
        {
            while (running.IsListening)
            {
                HttpListenerContext http;
                try
                {
                    http = running.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Process(http));
            }
        }

        private void Process(HttpListenerContext http)
        {
            try
            {
                Response response;
                try
                {
                    response = engine.Handle(MakeContext(http.Request));
                }
                catch (Exception e)
                {
                    response = Response.Text(e.ToString(), "text/plain; charset=utf-8", HttpStatusCode.InternalServerError);
                }
                http.Response.StatusCode = (int)response.StatusCode;
                http.Response.ContentType = response.ContentType;
                foreach (var header in response.Headers)
                {
                    http.Response.AddHeader(header.Key, header.Value);
                }
                foreach (var cookie in response.Cookies)
                {
                    http.Response.AppendHeader("Set-Cookie", cookie);
                }
                using (var body = new MemoryStream())
                {
                    response.Contents(body);
                    http.Response.ContentLength64 = body.Length;
                    body.Position = 0;
                    body.CopyTo(http.Response.OutputStream);
                }
                http.Response.Close();
            }
            catch (Exception)
            {
                // the client went away
                http.Response.Abort();
            }
        }

        private static NancyContext MakeContext(HttpListenerRequest http)
        {
            string body = string.Empty;
            if (http.HasEntityBody)
            {
                using (var reader = new StreamReader(http.InputStream, http.ContentEncoding ?? Encoding.UTF8)) body = reader.ReadToEnd();
            }
            bool isForm = http.ContentType != null && http.ContentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase);
            var request = new Request
            {
                Method = http.HttpMethod.ToUpperInvariant(),
                Url = new Url { Path = http.Url.AbsolutePath, Query = http.Url.Query },
                Query = new DynamicDictionary(HttpUtility.ParseQueryString(http.Url.Query)),
                Form = new DynamicDictionary(isForm ? HttpUtility.ParseQueryString(body) : null),
                Cookies = new System.Collections.Generic.Dictionary<string, string>()
            };
            foreach (Cookie cookie in http.Cookies)
            {
                request.Cookies[cookie.Name] = cookie.Value;
            }
            return new NancyContext { Request = request };
        }
    }
}

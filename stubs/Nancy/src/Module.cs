// Stand-in for Nancy 1.x (modules, routes, request and context), written because Nancy is not served.
using System;
using System.Collections.Generic;
using Nancy.Security;

namespace Nancy
{
    /// <summary>
    /// Routes are set in the constructor (Get["/path"] = _ => ...), relative to the module path.
    /// The host makes a new module per request and sets Context after the constructor has run.
    /// </summary>
    public abstract class NancyModule
    {
        internal readonly string ModulePath;
        internal readonly Dictionary<string, RouteBuilder> Routes = new Dictionary<string, RouteBuilder>();
        internal readonly List<Func<NancyContext, Response>> Before = new List<Func<NancyContext, Response>>();

        protected NancyModule()
            : this(string.Empty)
        {
        }

        protected NancyModule(string modulePath)
        {
            ModulePath = modulePath;
            Get = Route("GET");
            Post = Route("POST");
        }

        private RouteBuilder Route(string method)
        {
            var builder = new RouteBuilder();
            Routes[method] = builder;
            return builder;
        }

        public RouteBuilder Get { get; private set; }
        public RouteBuilder Post { get; private set; }

        public NancyContext Context { get; internal set; }

        public Request Request
        {
            get { return Context.Request; }
        }

        public IResponseFormatter Response
        {
            get { return new ResponseFormatter(Context); }
        }

        public ViewRenderer View
        {
            get { return new ViewRenderer(this); }
        }
    }

    public class RouteBuilder
    {
        internal readonly Dictionary<string, Func<dynamic, dynamic>> Handlers =
            new Dictionary<string, Func<dynamic, dynamic>>(StringComparer.OrdinalIgnoreCase);

        public Func<dynamic, dynamic> this[string path]
        {
            set { Handlers[path] = value; }
        }
    }

    public class ViewRenderer
    {
        private readonly NancyModule module;

        internal ViewRenderer(NancyModule module)
        {
            this.module = module;
        }

        public Negotiator this[string viewName, dynamic model]
        {
            get { return new Negotiator(module, viewName, (object)model); }
        }
    }

    /// <summary>A view to render; the host renders it when the route returns it.</summary>
    public class Negotiator
    {
        internal readonly NancyModule Module;
        internal readonly string ViewName;
        internal readonly object Model;

        internal Negotiator(NancyModule module, string viewName, object model)
        {
            Module = module;
            ViewName = viewName;
            Model = model;
        }
    }

    public class NancyContext
    {
        public Request Request { get; internal set; }
        public IUserIdentity CurrentUser { get; set; }
        public Response Response { get; set; }
    }

    public class Request
    {
        public string Method { get; internal set; }
        public Url Url { get; internal set; }

        /// <summary>The query string; each field reads as a DynamicDictionaryValue.</summary>
        public dynamic Query { get; internal set; }

        /// <summary>The posted form fields (application/x-www-form-urlencoded).</summary>
        public dynamic Form { get; internal set; }

        internal IDictionary<string, string> Cookies { get; set; }
    }

    /// <summary>A path and query; converts from string.</summary>
    public class Url
    {
        public string Path { get; set; }
        public string Query { get; set; }

        public override string ToString()
        {
            return (Path ?? string.Empty) + (Query ?? string.Empty);
        }

        public static implicit operator Url(string url)
        {
            if (url == null) return null;
            int q = url.IndexOf('?');
            return q < 0 ? new Url { Path = url } : new Url { Path = url.Substring(0, q), Query = url.Substring(q) };
        }
    }
}

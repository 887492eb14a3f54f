// Stand-in for Nancy 1.x (responses, JSON and redirects), written because Nancy is not served.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Nancy
{
    /// <summary>
    /// Only five codes exist in this stub; Nancy's HttpStatusCode lists the full set of HTTP status
    /// codes.
    /// </summary>
    public enum HttpStatusCode
    {
        OK = 200,
        SeeOther = 303,
        Unauthorized = 401,
        NotFound = 404,
        InternalServerError = 500
    }

    public class Response
    {
        public Response()
        {
            StatusCode = HttpStatusCode.OK;
            ContentType = "text/html; charset=utf-8";
            Contents = s => { };
        }

        public HttpStatusCode StatusCode { get; set; }
        public string ContentType { get; set; }
        public Action<Stream> Contents { get; set; }
        internal IDictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        /// <summary>Whole Set-Cookie header values.</summary>
        internal IList<string> Cookies { get; } = new List<string>();

        internal static Response Text(string text, string contentType, HttpStatusCode statusCode)
        {
            var bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            return new Response
            {
                StatusCode = statusCode,
                ContentType = contentType,
                Contents = s => s.Write(bytes, 0, bytes.Length)
            };
        }

        /// <summary>"~/x" means "/x": the site is served at the root of the host address.</summary>
        internal static Response Redirect(string location)
        {
            if (location.StartsWith("~", StringComparison.Ordinal)) location = location.Substring(1);
            if (location.Length == 0) location = "/";
            var response = new Response { StatusCode = HttpStatusCode.SeeOther };
            response.Headers["Location"] = location;
            return response;
        }

        public static implicit operator Response(string contents)
        {
            return Text(contents, "text/html; charset=utf-8", HttpStatusCode.OK);
        }

        public static implicit operator Response(HttpStatusCode statusCode)
        {
            return new Response { StatusCode = statusCode };
        }
    }

    /// <summary>What a module's Response property gives; the As... extension methods build responses from it.</summary>
    public interface IResponseFormatter
    {
        NancyContext Context { get; }
    }

    internal class ResponseFormatter : IResponseFormatter
    {
        public ResponseFormatter(NancyContext context)
        {
            Context = context;
        }

        public NancyContext Context { get; private set; }
    }

    public static class FormatterExtensions
    {
        /// <summary>The model as JSON (Newtonsoft.Json), held to Nancy.Json.JsonSettings.MaxJsonLength.</summary>
        public static Response AsJson<TModel>(this IResponseFormatter formatter, TModel model, HttpStatusCode statusCode = HttpStatusCode.OK)
        {
            // Newtonsoft's defaults keep property names as declared, while Nancy's own serializer
            // camel-cases them unless JsonSettings.RetainCasing is set.
            string json = JsonConvert.SerializeObject(model);
            if (json.Length > Json.JsonSettings.MaxJsonLength)
            {
                throw new InvalidOperationException("The JSON is longer than JsonSettings.MaxJsonLength.");
            }
            return Response.Text(json, "application/json; charset=utf-8", statusCode);
        }
    }
}

namespace Nancy.Json
{
    public static class JsonSettings
    {
        /// <summary>Longest JSON text that AsJson writes, in characters.</summary>
        public static int MaxJsonLength { get; set; } = 102400;
    }
}

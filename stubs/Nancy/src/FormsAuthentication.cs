// Stand-in for Nancy 1.x (Nancy.Authentication.Forms), written because Nancy is not served.
// The cookie holds the user identifier signed with HMAC-SHA256 under a key made once per process.
using System;
using System.Security.Cryptography;
using System.Text;
using Nancy.Bootstrapper;
using Nancy.Security;

namespace Nancy.Authentication.Forms
{
    public interface IUserMapper
    {
        IUserIdentity GetUserFromIdentifier(Guid identifier, NancyContext context);
    }

    public class FormsAuthenticationConfiguration
    {
        /// <summary>Where a request without a signed-in user is sent ("~/login" is "/login"), with ?returnUrl=.</summary>
        public string RedirectUrl { get; set; }
        public IUserMapper UserMapper { get; set; }
    }

    public static class FormsAuthentication
    {
        private const string CookieName = "_ncfa";
        private static readonly byte[] key = NewKey();
        private static FormsAuthenticationConfiguration configuration;

        private static byte[] NewKey()
        {
            var bytes = new byte[32];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
            return bytes;
        }

        public static void Enable(IPipelines pipelines, FormsAuthenticationConfiguration configuration)
        {
            FormsAuthentication.configuration = configuration;
            pipelines.BeforeRequest.Add(context =>
            {
                Guid id;
                string cookie;
                if (context.Request.Cookies.TryGetValue(CookieName, out cookie) && TryReadCookie(cookie, out id))
                {
                    context.CurrentUser = configuration.UserMapper.GetUserFromIdentifier(id, context);
                }
                return null;
            });
            pipelines.AfterRequest.Add(context =>
            {
                if (context.Response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    context.Response = Response.Redirect(configuration.RedirectUrl + "?returnUrl=" + Uri.EscapeDataString(context.Request.Url.ToString()));
                }
            });
        }

        /// <summary>Signs the user in (sets the cookie) and redirects to the request's returnUrl (query, else form field) or to the fallback.</summary>
        public static Response UserLoggedInRedirectResponse(NancyContext context, Guid userIdentifier, DateTime? cookieExpiry = null, string fallbackRedirectUrl = "/")
        {
            string returnUrl = context.Request.Query.returnUrl.HasValue ? (string)context.Request.Query.returnUrl : (string)context.Request.Form.returnUrl;
            var response = Response.Redirect(string.IsNullOrEmpty(returnUrl) ? fallbackRedirectUrl : returnUrl);
            string value = userIdentifier.ToString("N");
            // The identifier is stored as plain hex followed by a hex HMAC; Nancy encrypts the
            // identifier as well as signing it, so its cookie value cannot be read.
            response.Cookies.Add(CookieName + "=" + value + "." + Sign(value) + "; path=/; HttpOnly"
                + (cookieExpiry.HasValue ? "; expires=" + cookieExpiry.Value.ToUniversalTime().ToString("R") : ""));
            return response;
        }

        /// <summary>Signs the user out (clears the cookie) and redirects.</summary>
        public static Response LogoutAndRedirectResponse(NancyContext context, string redirectUrl)
        {
            var response = Response.Redirect(redirectUrl);
            response.Cookies.Add(CookieName + "=; path=/; HttpOnly; expires=" + new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToString("R"));
            return response;
        }

        private static string Sign(string value)
        {
            using (var hmac = new HMACSHA256(key))
            {
                return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(value))).Replace("-", "");
            }
        }

        private static bool TryReadCookie(string cookie, out Guid id)
        {
            id = Guid.Empty;
            int dot = cookie.IndexOf('.');
            if (dot < 0) return false;
            string value = cookie.Substring(0, dot);
            string expected = Sign(value);
            string given = cookie.Substring(dot + 1);
            int diff = expected.Length ^ given.Length;
            for (int i = 0; i < expected.Length && i < given.Length; i++) diff |= expected[i] ^ given[i];
            return diff == 0 && Guid.TryParseExact(value, "N", out id);
        }
    }
}

// Stand-in for Nancy 1.x (Nancy.Security), written because Nancy is not served.
using System.Collections.Generic;

namespace Nancy.Security
{
    public interface IUserIdentity
    {
        string UserName { get; }
        IEnumerable<string> Claims { get; }
    }

    public static class ModuleSecurity
    {
        /// <summary>Every route of the module answers 401 while no user is signed in (forms authentication turns that into a redirect).</summary>
        public static void RequiresAuthentication(this NancyModule module)
        {
            module.Before.Add(context => context.CurrentUser == null ? new Response { StatusCode = HttpStatusCode.Unauthorized } : null);
        }
    }
}

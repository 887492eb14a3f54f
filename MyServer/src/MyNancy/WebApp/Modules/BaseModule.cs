using Common;
using Dto;
using Nancy;
using System.Dynamic;
using System.Linq;

namespace MyNancy.WebApp.Modules
{
    /// <summary>
    /// Base of the web modules: a model per request (a module is made per request) and the
    /// signed-in account. Context is set after the constructor has run, so the user is read
    /// only inside a route.
    /// </summary>
    public class BaseModule : NancyModule
    {
        public BaseModule(string modulePath)
            : base(modulePath)
        {
        }

        public dynamic Model { get; set; } = new ExpandoObject();

        /// <summary>
        /// The account MyUserMapper put in the identity; only valid on a route that requires
        /// authentication.
        /// </summary>
        public AccountDto CurrentUser
        {
            get { return ((MyUserIdentity)Context.CurrentUser).Account; }
        }

        /// <summary>
        /// The identity's claims are the names of the permissions its roles grant.
        /// </summary>
        public bool HasPermission(Permission p)
        {
            return Context.CurrentUser.Claims.Contains(p.ToString());
        }
    }
}

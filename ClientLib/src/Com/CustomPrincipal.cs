using System.Linq;
using System.Security.Principal;

namespace MySchedular.Com
{
    /// <summary>
    /// The client's principal: unauthenticated until Identity is set from the signed-in account.
    /// </summary>
    public class CustomPrincipal : IPrincipal
    {
        public CustomIdentity Identity { get; set; }

        IIdentity IPrincipal.Identity
        {
            get
            {
                if (Identity == null)
                {
                    // A GenericIdentity with an empty name is not authenticated.
                    return new GenericIdentity(string.Empty);
                }
                return Identity;
            }
        }

        /// <summary>A role is one of the account's permissions.</summary>
        public bool IsInRole(string role)
        {
            return Identity != null && Identity.Permissions.Contains(role);
        }
    }
}

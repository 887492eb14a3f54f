/*
 * Implements IIdentity for a signed-in account, holding the name, ids, e-mail and permission list
 * given at construction, all read-only afterwards. AuthenticationType is fixed to "Server" and
 * IsAuthenticated is always true.
 */
using System.Security.Principal;

namespace MySchedular.Com
{
    /// <summary>
    /// The identity of an account that the server signed in; it is always authenticated.
    /// </summary>
    public class CustomIdentity : IIdentity
    {
        public CustomIdentity(string name, string id, string venderId, string refId, string email, string[] permissions)
        {
            Name = name;
            Id = id;
            VenderId = venderId;
            RefId = refId;
            Email = email;
            Permissions = permissions;
        }

        public string Name { get; private set; }

        public string Id { get; private set; }

        public string VenderId { get; private set; }

        public string RefId { get; private set; }

        public string Email { get; private set; }

        /// <summary>
        /// The array is stored as passed, so the code that built the identity can still change its
        /// entries.
        /// </summary>
        public string[] Permissions { get; private set; }

        public string AuthenticationType
        {
            get { return "Server"; }
        }

        public bool IsAuthenticated
        {
            get { return true; }
        }
    }
}

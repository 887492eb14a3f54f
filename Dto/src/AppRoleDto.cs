using System;
using System.Xml.Serialization;
using AppResource;

namespace Dto
{
    /// <summary>
    /// App role dto.
    /// </summary>
    [Serializable]
    public class AppRoleDto : TrackableDto
    {
        /// <summary>
        /// Gets or sets the role name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the permissions.
        /// </summary>
        /// <value>The permissions.</value>
        public string Permissions { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the role is or is not active.
        /// </summary>
        /// <value><c>true</c> if is active; otherwise, <c>false</c>.</value>
        public bool IsActive { get; set; }
        /// <summary>
        /// Gets the is active label.
        /// </summary>
        /// <value>The is active label.</value>
        public string IsActiveLabel
        {
            get
            {
                // Read-only and recomputed on every read from the resources. Only IsActive is
                // persisted.
                return IsActive ? SchedulerResource.C_YES : SchedulerResource.C_NO;
            }
        }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }
        /// <summary>
        /// Gets the timestamp.
        /// </summary>
        /// <value>The timestamp.</value>
        public DateTime? Timestamp
        {
            get
            {
                // Prefers UpdatedAt and falls back to CreatedAt. An edited role shows its last
                // change, and an unedited one shows its creation time.
                return (UpdatedAt ?? CreatedAt);
            }
        }
    }
}

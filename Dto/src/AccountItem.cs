using AppResource;
using Common;
using System;

namespace Dto
{
    /// <summary>
    /// Account item dto.
    /// </summary>
    [Serializable]
    public class AccountItem : IdentifiableDto
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public String Name { get; set; }
        /// <summary>
        /// Gets or sets last login date.
        /// </summary>
        /// <value>The last login.</value>
        public DateTime? LastLogin { get; set; }
        /// <summary>
        /// Gets or sets the timestamp.
        /// </summary>
        /// <value>The timestamp.</value>
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// Gets or sets is active.
        /// </summary>
        /// <value><c>true</c> if is active.</value>
        public Boolean IsActive { get; set; }
        /// <summary>
        /// Gets the is active label.
        /// </summary>
        /// <value>The is active label.</value>
        public string IsActiveLabel
        {
            // Computed on every read, so the text follows the culture the resource lookup uses at
            // that moment. It has no setter and no backing field, so it is never stored or
            // serialized. Only IsActive is carried, and the label is rebuilt from it after
            // loading. Any text edit belongs in the resources.
            get { return IsActive ? SchedulerResource.C_YES : SchedulerResource.C_NO; } 
        }
        /// <summary>
        /// Gets or sets the source IP.
        /// </summary>
        /// <value>The source IP.</value>
        public String SourceIp { get; set; }
        /// <summary>
        /// Gets or sets the reference identifier.
        /// </summary>
        /// <value>The reference identifier.</value>
        public string RefId { get; set; }
        /// <summary>
        /// Gets or sets the asso item.
        /// </summary>
        /// <value>The asso item.</value>
        public string AssoItem { get; set; }
        /// <summary>
        /// Gets or sets the vender identifier.
        /// </summary>
        /// <value>The vender identifier.</value>
        public string VenderId { get; set; }
        /// <summary>
        /// Gets or sets the name of the vender.
        /// </summary>
        /// <value>The name of the vender.</value>
        public string VenderName { get; set; }
    }
}

using AppResource;
using Common;
using System;

namespace Dto
{
    /// <summary>
    /// Transaction item.
    /// </summary>
    [Serializable]
    public class TranItem : IdentifiableDto
    {
        /// <summary>
        /// Gets or sets the identifier of the customer .
        /// </summary>
        /// <value>The identifier of the customer.</value>
        public String CustId { get; set; }
        /// <summary>
        /// Gets or sets the name of the customer.
        /// </summary>
        /// <value>The name of the customer.</value>
        public String CustName { get; set; }
        /// <summary>
        /// Gets or sets the info.
        /// </summary>
        /// <value>The info.</value>
        public String Info { get; set; }
        /// <summary>
        /// Gets or sets the create data time.
        /// </summary>
        /// <value>The created data time.</value>
        public DateTime CreatedAt { get; set; }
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
        /// <summary>
        /// Gets the display.
        /// </summary>
        /// <value>The display.</value>
        public string Display
        {
            get
            {
                // Passes Info through unchanged, so a null or empty Info yields a null or empty
                // display. It lets list controls bind to a uniform Display member.
                return Info;
            }
        }
    }
}

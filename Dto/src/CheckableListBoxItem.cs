using System.Xml.Serialization;

namespace Dto
{
    /// <summary>
    /// Checkable list box item.
    /// </summary>
    public class CheckableListBoxItem
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the display.
        /// </summary>
        /// <value>The display.</value>
        public string Display { get; set; }
        /// <summary>
        /// Determines whether this instance is checked.
        /// </summary>
        /// <value><c>true</c> if this instance is checked; otherwise, <c>false</c>.</value>
        public bool IsChecked { get; set; }
    }
}

using System.Xml.Serialization;

namespace Dto
{
    /// <summary>
    /// Check box list item.
    /// </summary>
    public class CheckBoxListItem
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
        /// Gets or sets a value indicating whether this <see cref="Dto.CheckBoxListItem"/> is
        /// checked.
        /// </summary>
        /// <value><c>true</c> if is checked; otherwise, <c>false</c>.</value>
        public bool IsChecked { get; set; }
    }
}

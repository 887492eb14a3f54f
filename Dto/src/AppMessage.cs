using AppResource;
using Common;
using System;

namespace Dto
{
    /// <summary>
    /// App message.
    /// </summary>
    [Serializable]
    public class AppMessage : IdentifiableDto
    {
        /// <summary>
        /// Gets or sets the source identifier.
        /// </summary>
        /// <value>The source identifier.</value>
        public String SourceId { get; set; }
        /// <summary>
        /// Gets or sets the destination identifier.
        /// </summary>
        /// <value>The destination identifier.</value>
        public String DestId { get; set; }
        /// <summary>
        /// Gets or sets the name of the source.
        /// </summary>
        /// <value>The name of the source.</value>
        public String SourceName { get; set; }
        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public String Content { get; set; }
        /// <summary>
        /// Gets or sets the time stamp.
        /// </summary>
        /// <value>The time stamp.</value>
        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>The level.</value>
        public MsgLevel Level { get; set; }
        /// <summary>
        /// Gets or sets the I cal.
        /// </summary>
        /// <value>The I cal.</value>
        public string ICal { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is new.
        /// </summary>
        /// <value><c>true</c> if this instance is new; otherwise, <c>false</c>.</value>
        public Boolean IsNew { get; set; }
        /// <summary>
        /// Gets or sets the type of the message.
        /// </summary>
        /// <value>The type of the message.</value>
        public String MsgType { get; set; }
        /// <summary>
        /// Gets the message title.
        /// </summary>
        /// <value>The message title.</value>
        public string MsgTitle
        {
            get
            {
                // Level is printed by its enum member name, which is not localized. A value with
                // no named member prints as its number. TimeStamp uses DateTime.ToString(), so the
                // date format follows the current culture, giving "[Level] date time". Nothing
                // here is localized through SchedulerResource.
                return "[" + Level + "] " + TimeStamp;
            }
        }
        /// <summary>
        /// Gets the remove tool tip.
        /// </summary>
        /// <value>The remove tool tip.</value>
        public string RemoveToolTip
        {
            get
            {
                // Every message returns the same localized delete text, looked up again on each
                // read. It has no setter, so it is not stored with the message.
                return SchedulerResource.C_Delete;
            }
        }
    }
}

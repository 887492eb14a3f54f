/*
 * Holds a single system log entry with its author, log type, message and reference ids.
 */
using System;
using Common;

namespace Dto
{
    /// <summary>
    /// Defines class to hold system logging information. Invisible .
    /// </summary>
     [Serializable()]
    public class SysLog:IdentifiableDto
    {
        public DateTime CreatedAt { get; set; }

        public String CreatedBy { get; set; }

        public String Msg { get; set; }

        public LogType LogType { get; set; }

        public String RefId { get; set; }

        public String VenderId { get; set; }


        /// <summary>
        /// Fills the resource format string with creation time, author and message, passed in that
        /// order as arguments 0 to 2.
        /// </summary>
        public string Display
        {
            get
            {
                return string.Format(AppResource.SchedulerResource.Log_Msg_Format, CreatedAt.ToString(), CreatedBy, Msg);
            }
        }

    }
}

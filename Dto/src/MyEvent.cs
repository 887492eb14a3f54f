/*
 * Carries one scheduler event's data and turns it into localized text: ToString builds a one-line
 * summary that ends with a last-update stamp, Display builds a multi-line block, and TimeStampStr
 * returns the stamp alone. Both text builders branch the same way. All-day events show a fixed
 * label. Events whose Recur starts with "WEEKLY" show only times, followed by the weekday list
 * from AppendWeekDays. All other events show full dates and times.
 */
using System;
using System.Linq;
using System.Text;
using Common.Util;

namespace Dto
{
    [Serializable()] 
	public class MyEvent:TrackableDto
	{

        public String LocationId { get; set; }

        public String Subject { get; set; }

        public String EventDefId { get; set; }

        public String Attendees { get; set; }

        public Boolean AllAttend { get; set; }

        public Boolean AllDayEvent { get; set; }

        public DateTime StartFrom { get; set; }

        public DateTime EndAt { get; set; }

        public String Details { get; set; }

        public String Recur { get; set; }

        public DateTime? RangeStart { get; set; }

        public DateTime? RangeEnd { get; set; }

        public Int32 RecurCount { get; set; }

        /// <summary>
        /// string considering as a collection of skipped datetimes
        /// </summary>
        public String ExceptionDate { get; set; }

        public DateTime EventRangeStart { get; set; }

        public DateTime? EventRangeEnd { get; set; }

        public String AttendeesDisplay { get; set; }


        

        /// <summary>
        /// Pieces are joined with single spaces, and only Details is followed by a line break, so
        /// the last-update text sits on its own line when Details is present. For example, a timed
        /// non-recurring event gives Subject, attendees, start date and time, end date and time,
        /// Details, then the stamp.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Subject + " ");
            sb.Append(AttendeesDisplay + " ");
            if (AllDayEvent)
            {
                sb.Append(AppResource.SchedulerResource.Msg_All_Day_Event + " ");
            }
            else
            {
                // The prefix test is case-sensitive. Weekly events drop the dates because the same
                // times repeat on each chosen weekday.
                if (Recur != null && Recur.StartsWith("WEEKLY"))
                {
                    sb.Append(StartFrom.ToShortTimeString() + " ");
                    sb.Append(EndAt.ToShortTimeString() + " ");
                }
                else
                {
                    sb.Append(StartFrom.ToShortDateString() + " " + StartFrom.ToShortTimeString() + " ");
                    sb.Append(EndAt.ToShortDateString() + " " + EndAt.ToShortTimeString() + " ");
                }
            }
            if (Recur != null && Recur.StartsWith("WEEKLY"))
            {
                sb.Append(AppResource.SchedulerResource.C_Weekly + " (");
                AppendWeekDays(sb);
                sb.Append(") ");
            }
            if (!string.IsNullOrEmpty(Details)) sb.Append(Details + "\r\n");
            // Uses UpdatedAt when it is not null and falls back to CreatedAt, the same rule
            // TimeStampStr follows.
            if (UpdatedAt != null)
            {
                sb.Append(AppResource.SchedulerResource.Msg_Last_Update + ": " + UpdatedAt.ToString());
            }
            else
            {
                sb.Append(AppResource.SchedulerResource.Msg_Last_Update + ": " + CreatedAt.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Appends a weekday name for each digit 0 to 6 found anywhere in Recur, with 0 as Sunday
        /// and 6 as Saturday. Names always come out in Sunday-to-Saturday order, whatever their
        /// order in Recur. Each name is followed by a comma and a space, so a Recur holding 1 and 3
        /// yields "Monday, Wednesday, " before the closing parenthesis. A null or empty Recur
        /// appends nothing.
        /// </summary>
        private void AppendWeekDays(StringBuilder sb)
        {
            if (string.IsNullOrEmpty(Recur)) return;
            if (Recur.Contains("0")) sb.Append(AppResource.SchedulerResource.C_Sunday + ", ");
            if (Recur.Contains("1")) sb.Append(AppResource.SchedulerResource.C_Monday + ", ");
            if (Recur.Contains("2")) sb.Append(AppResource.SchedulerResource.C_Tuesday + ", ");
            if (Recur.Contains("3")) sb.Append(AppResource.SchedulerResource.C_Wednesday + ", ");
            if (Recur.Contains("4")) sb.Append(AppResource.SchedulerResource.C_Thursday + ", ");
            if (Recur.Contains("5")) sb.Append(AppResource.SchedulerResource.C_Friday + ", ");
            if (Recur.Contains("6")) sb.Append(AppResource.SchedulerResource.C_Saturday + ", ");
        }

        public String TimeStampStr
        {
            get
            {
                if (UpdatedAt != null)
                {
                    return AppResource.SchedulerResource.Msg_Last_Update + ": " + UpdatedAt.ToString();
                }
                else
                {
                    return AppResource.SchedulerResource.Msg_Last_Update + ": " + CreatedAt.ToString();
                }
            }
        }

        /// <summary>
        /// Follows the same branching as ToString but puts one item per line and joins start and
        /// end with a tilde. Details goes last, with no trailing break and no last-update stamp. A
        /// null AttendeesDisplay still leaves its line break, while a null Details adds nothing.
        /// </summary>
        public string Display
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(Subject + "\r\n");
                sb.Append(AttendeesDisplay + "\r\n");
                if (AllDayEvent)
                {
                    sb.Append(AppResource.SchedulerResource.Msg_All_Day_Event + "\r\n");
                }
                else
                {
                    if (Recur != null && Recur.StartsWith("WEEKLY"))
                    {
                        sb.Append(StartFrom.ToShortTimeString() + " ~ ");
                        sb.Append(EndAt.ToShortTimeString() + "\r\n");
                    }
                    else
                    {
                        sb.Append(StartFrom.ToShortDateString() + " " + StartFrom.ToShortTimeString() + " ~ ");
                        sb.Append(EndAt.ToShortDateString() + " " + EndAt.ToShortTimeString() + "\r\n");
                    }
                }
                if (Recur != null && Recur.StartsWith("WEEKLY"))
                {
                    sb.Append(AppResource.SchedulerResource.C_Weekly + " (");
                    AppendWeekDays(sb);
                    sb.Append(") \r\n");
                }

                sb.Append(Details);
                return sb.ToString();
            }
        }

    }
}

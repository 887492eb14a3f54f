/*
 * One weekly working-hour entry for a resource: a weekday, start and end clock times split into
 * hour, minute and second, and a location id plus name. ResourceInfoDto stores lists of these and
 * matches them by DayOfWeek and LocationId. The string properties format and parse the times
 * without validating ranges.
 */
using System;
using System.Globalization;

namespace Dto 
{
    [Serializable]
    public class TimeSpanInfoDto: IdentifiableDto 
    {
        public string ResourceId { get; set; }

        public DayOfWeek DayOfWeek { get; set; }
        public int StartHour { get; set; }
        public int StartMinute { get; set; }
        public int StartSecond { get; set; }

        public int EndHour { get; set; }
        public int EndMinute { get; set; }
        public int EndSecond { get; set; }

        public string LocationId { get; set; }

        public TimeSpanInfoDto()
        {
        }

        /// <summary>
        /// Seconds are fixed at 0; the parameterless constructor leaves every field at its default.
        /// </summary>
        public TimeSpanInfoDto(string resourceId, string locationId, DayOfWeek day, int startHour, int startMinute, int endHour, int endMinute)
        {
            this.ResourceId = resourceId;
            this.LocationId = locationId;
            this.DayOfWeek = day;
            this.StartHour = startHour;
            this.StartMinute = startMinute;
            this.StartSecond = 0;
            this.EndHour = endHour;
            this.EndMinute = endMinute;
            this.EndSecond = 0;
        }

        public string Desc
        {
            get
            {
                // Times become minutes after midnight; an end not after the start is pushed into
                // the next day, e.g. 22:00–02:00 gives 1320 and 120 + 1440 = 1560.
                int start = this.StartHour*60 + this.StartMinute;
                int end = this.EndHour*60 + this.EndMinute;
                if (start >= end)
                    end = end + 24 * 60;
                // The day name comes from the current culture, so the text changes with the
                // thread's culture.
                return "[" + this.LocationName + "] " + CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(this.DayOfWeek) + "  " + Common.Util.DateUtil.MinuteToStr(start) +" ~ "+ Common.Util.DateUtil.MinuteToStr(end);
           }
        }
        public string StartTime {
            get
            {
                // No zero padding, so 9:05 reads "9:5".
                return this.StartHour + ":" + this.StartMinute;
            }
            set
            {
                // Accepts only "H:M" with a colon past the first character and exactly two parts;
                // any other input leaves the fields unchanged.
                if (value.IndexOf(':') > 0)
                {
                    string[] parts = value.Split(new char[]{':'});
                    if (parts.Length == 2)
                    {
                       int hour = 0;
                       // A part that fails to parse becomes 0, since TryParse sets its output to 0
                       // on failure; ranges are not checked.
                       int.TryParse(parts[0], out hour);
                       this.StartHour = hour;
                       int minute = 0;
                       int.TryParse(parts[1], out minute);
                       this.StartMinute = minute;
                    }
                }
            }
        }
        
        /// <summary>
        /// Read-only, with the same unpadded format as StartTime.
        /// </summary>
        public string EndTime {	get { return this.EndHour + ":" + this.EndMinute; } }

        public string LocationName { get; set; }
    }
}

/*
 * One weekly time span for a resource at a location: a day of the week, plus start and end times
 * kept as separate hour, minute and second fields.
 */
using Dao.Generic;
using System;

namespace Dao
{
    public class TimeSpanInfo : Identifiable
    {
        public virtual string ResourceId
        {
            get; set;
        }

        public virtual string LocationId
        {
            get; set;
        }

        /// <summary>
        /// Uses System.DayOfWeek, where Sunday is 0 and Saturday is 6.
        /// </summary>
        public virtual DayOfWeek DayOfWeek
        {
            get; set;
        }

        public virtual int StartHour
        {
            get; set;
        }
        public virtual int StartMinute
        {
            get; set;
        }
        public virtual int StartSecond
        {
            get; set;
        }
        public virtual int EndHour
        {
            get; set;
        }
        public virtual int EndMinute
        {
            get; set;
        }
        public virtual int EndSecond
        {
            get; set;
        }
    }
}

/*
 * Holds a schedulable resource's identity, display text and weekly working-hour entries, and
 * answers availability questions from them. The working hours live in one private list. The
 * WorkingHours getter returns a new copy sorted by weekday, so entries are added through
 * AddWorkingHour or by assigning the property. getWorkingHoursByDate filters that list by weekday
 * and feeds workAtThisDate, the dated branches of workAtThisLocation, and CheckAvail. ApptConflict
 * and WorkingHourConflict are plain flags set by callers, and ConflictInfo only turns them into
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dto 
{
    [Serializable]
    public class ResourceInfoDto: IdentifiableDto 
    {
        public int ResourceNo { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int HourRate { get; set; }
        public string RateType { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
        public string Extra { get; set; }
        public string Email { get; set; }
        public int DisplayOrder { get; set; }
        public string VenderId { get; set; }
        public string VenderName { get; set; }

        /// <summary>
        /// Gives "Last, First" when both names are present, only the present part when one is
        /// empty, and LastName as it stands when FirstName is empty.
        /// </summary>
        public string FullName 
        {
             get
             {
                string txt = this.LastName;
                if (!string.IsNullOrEmpty(this.FirstName)) {
                    if (!string.IsNullOrEmpty(txt)) txt += ", ";
                    txt += this.FirstName;
                }
                return txt;
             }
        }
        /// <summary>
        /// Title in brackets with no following space, then FullName, then the number, e.g. Title
        /// "Dr", ResourceNo 7 gives "[Dr]Last, First (7)".
        /// </summary>
        public string Display 
        {
            get
            {
                string txt = "";
                if (!string.IsNullOrEmpty(this.Title)) txt = "["+this.Title+"]";
                txt += FullName;
                txt += " (" + this.ResourceNo.ToString() + ")";
                return txt;
            }
        }
        IList<TimeSpanInfoDto> _wh;
        /// <summary>
        /// Each read builds a new list ordered by DayOfWeek, so adding to the returned list leaves
        /// the stored entries unchanged; entries on the same day keep their insertion order.
        /// </summary>
        public IList<TimeSpanInfoDto> WorkingHours 
        {
            get{
                 return _wh == null ? null : _wh.OrderBy(w => w.DayOfWeek).ToList();
            }
            set{
               _wh = value;
            }
        }

        /// <summary>
        /// Appends to the stored list, creating it first if WorkingHours was set to null.
        /// </summary>
        public void AddWorkingHour(TimeSpanInfoDto ts)
        {
            if(_wh == null)
                _wh = new List<TimeSpanInfoDto>();
            _wh.Add(ts);
        }

        /// <summary>
        /// Starts with an empty list so WorkingHours reads as empty rather than null until
        /// assigned.
        /// </summary>
        public ResourceInfoDto()
        {
            this.WorkingHours = new List<TimeSpanInfoDto>();
        }

        /// <summary>
        /// Only the weekday of dt is compared; its date and time of day are ignored.
        /// </summary>
        public IList<TimeSpanInfoDto> getWorkingHoursByDate(DateTime dt)
        {
            IList<TimeSpanInfoDto> timespans = new List<TimeSpanInfoDto>();
            foreach(TimeSpanInfoDto ts in this.WorkingHours)
            {
                if(ts.DayOfWeek.Equals(dt.DayOfWeek))
                    timespans.Add(ts);
            }
            return timespans;
        }

        /// <summary>
        /// Only the calendar dates of start and end count: each day from start.Date through
        /// end.Date inclusive is tried, e.g. Monday to Wednesday checks Mon, Tue and Wed.
        /// </summary>
        public Boolean hasWorkingHour(string locationId, DateTime start, DateTime end)
        {
            if (end.Date < start.Date) return false;
            // The loop has no condition of its own and ends at the break once the day passes
            // end.Date.
            for (int i=0; ; i++)
            {
                if (start.Date.AddDays(i) > end.Date)
                {
                    break;
                }
                foreach (TimeSpanInfoDto ts in this.WorkingHours)
                {
                    // An empty or null locationId matches an entry at any location.
                    if (!string.IsNullOrEmpty(locationId))
                    {
                        if (locationId.Equals(ts.LocationId) && ts.DayOfWeek.Equals(start.Date.AddDays(i).DayOfWeek)) 
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (ts.DayOfWeek.Equals(start.Date.AddDays(i).DayOfWeek)) 
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True if any entry, on any day, has this location.
        /// </summary>
        public Boolean workAtThisLocation(string locationId)
        {
            foreach (TimeSpanInfoDto ts in this.WorkingHours)
            {
                if (ts.LocationId.Equals(locationId))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Picks the check from which arguments are given: neither gives false, location only
        /// checks any day, date only checks any location, both require an entry on that weekday at
        /// that location.
        /// </summary>
        public Boolean workAtThisLocation(string locationId, DateTime? workDay)
        {
            if (string.IsNullOrEmpty(locationId) && !workDay.HasValue)
                return false;

            if(!workDay.HasValue)
            {
                return workAtThisLocation(locationId);
            }
            else {

                if (string.IsNullOrEmpty(locationId)) 
                {
                    return workAtThisDate(workDay.Value);
                }
                else
                {
                    IList<TimeSpanInfoDto> timespans = this.getWorkingHoursByDate(workDay.Value);
                    foreach (TimeSpanInfoDto ts in timespans)
                    {
                        if (ts.LocationId.Equals(locationId))
                            return true;
                    }
                    return false;
                }

            }

        }

        public Boolean workAtThisDate(DateTime workDay)
        {

                return this.getWorkingHoursByDate(workDay).Count > 0;
        }

        /// <summary>
        /// Display plus Extra on a new line separated by CRLF when Extra is set.
        /// </summary>
        public String Desc
        {
            get
            {
                string txt = this.Display;
                if (!string.IsNullOrEmpty(this.Extra))                   
                    txt += "\r\n" + this.Extra;
                return txt;
           }
        }

        /// <summary>
        /// Plain flags read by ConflictInfo; nothing in this class sets them.
        /// </summary>
        public bool ApptConflict { get; set; }
        public bool WorkingHourConflict { get; set; }

        /// <summary>
        /// True only if a single entry at locationId on apptStart's weekday covers the whole
        /// appointment; apptEnd's date is not checked on its own.
        /// </summary>
        public bool CheckAvail(DateTime apptStart, DateTime apptEnd, string locationId)
        {
            if (this.WorkingHours == null)
                return false;
            IList<TimeSpanInfoDto> timespans = this.getWorkingHoursByDate(apptStart);
            foreach (TimeSpanInfoDto ts in timespans)
            {
                if (!ts.LocationId.Equals(locationId)) 
                    continue;
                DateTime pStart, pEnd;
                // Entry times are placed on apptStart's date, e.g. entry 9:00–17:00 accepts
                // 10:00–11:00 but not 16:30–17:30.
                pStart = apptStart.Date.Add(new TimeSpan(ts.StartHour, ts.StartMinute, ts.StartSecond));
                pEnd = apptStart.Date.Add(new TimeSpan(ts.EndHour, ts.EndMinute, ts.EndSecond));
                if (pStart <= apptStart && pEnd >= apptEnd)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Empty when neither flag is set, and two spaces follow the appointment text.
        /// </summary>
        public string ConflictInfo
        {
            get
            {
                string txt ="";
                if (this.ApptConflict)
                {
                    txt += AppResource.SchedulerResource.C_Appt_Conflict + "  " ;
                }
                if (this.WorkingHourConflict)
                {
                    txt += AppResource.SchedulerResource.C_WorkingHour_Conflict;
                }
                return txt;
            }
        }
    }
}

/*
 * Stores calendar events and their definitions in one LiteDB file and expands events into
 * per-attendee dictionaries for a date window. getEvents or getEventById select events,
 * getEventDefs supplies definitions keyed by Id, and Parse turns each event into one entry per
 * attendee for the event itself and for each repeat inside the window. Every method opens and
 * disposes its own LiteDatabase on AppUtil.MyEventDBFilePath, so no connection is held between
 * calls. appMainService must be set before getEventById or Parse runs, since both read the master
 * vendor config.
 */
using AppResource;
using Common;
using Common.Util;
using Dao;
using Dto;
using LiteDBv3;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Service
{
    public class MyEventService : BaseService, IMyEventService
    {
        /// <summary>
        /// Assigned from outside; read only for the master vendor config whose Id fills in missing
        /// event locations.
        /// </summary>
        public IAppMainService appMainService { get; set; }

        /// <summary>
        /// Collection names inside the single event database file.
        /// </summary>
        private string MyEventDB = "MyEvent";
        private string MyEventDefDB = "MyEventDef";
        /// <summary>
        /// Returns events whose EventRangeStart is before end and whose EventRangeEnd is null or at
        /// or after start, so open-ended series also match. For example, a window of 1 to 8 Jan
        /// matches a range of 20 Dec to null. A null or empty venderId skips the LocationId filter.
        /// </summary>
        public IList<MyEvent> getEvents(DateTime start, DateTime end, string venderId)
        {
            IList<MyEvent> items = null;
            using(LiteDatabase db = new LiteDatabase(AppUtil.MyEventDBFilePath))
            {
                LiteCollection<MyEvent> itemCol = db.GetCollection<MyEvent>(MyEventDB);
                if(string.IsNullOrEmpty(venderId))
                {
                    items = itemCol.Find(x => (x.EventRangeStart < end && (x.EventRangeEnd == null || x.EventRangeEnd >= start)) ||
                        (x.EventRangeStart < end && (x.EventRangeEnd != null && x.EventRangeEnd >= start))).ToList();
                } else
                {
                    items = itemCol.Find(x =>
                        (x.LocationId == venderId && x.EventRangeStart < end && (x.EventRangeEnd == null || x.EventRangeEnd >= start)) ||
                        (x.LocationId == venderId && x.EventRangeStart < end && (x.EventRangeEnd != null && x.EventRangeEnd >= start))).ToList();
                }
            }
            return items;
        }

        /// <summary>
        /// Builds an Id-to-definition map for Parse; Dictionary.Add throws if two stored
        /// definitions share an Id.
        /// </summary>
        public List<Dictionary<string, object>> getParsedEvents(DateTime start, DateTime end, string venderId)
        {
            IList<MyEvent> events = getEvents(start, end, venderId);

            IList<MyEventDef> defs = getEventDefs();
            Dictionary<string, MyEventDef> dictDef = new Dictionary<string, MyEventDef>();
            foreach(var item in defs)
            {
                dictDef.Add(item.Id, item);
            }

            return Parse(dictDef, events, start, end);
        }

        /// <summary>
        /// Expands a single event over the window; an unknown id yields an empty list rather than
        /// null.
        /// </summary>
        public IList<Dictionary<string, object>> getParsedEvents(string evntId, DateTime start, DateTime end)
        {
            MyEvent item = getEventById(evntId);
            if (item == null) return new List<Dictionary<string, object>>();

            var items = new List<MyEvent>();
            items.Add(item);

            IList<MyEventDef> defs = getEventDefs();
            Dictionary<string, MyEventDef> dictDef = new Dictionary<string, MyEventDef>();
            foreach (var def in defs)
            {
                dictDef.Add(def.Id, def);
            }

            return Parse(dictDef, items, start, end);
        }

        /// <summary>
        /// Deletes and logs only when the id exists, so a missing id is silently ignored.
        /// </summary>
        public void DeleteEventById(string eventId, string op)
        {
            using (LiteDatabase db = new LiteDatabase(AppUtil.MyEventDBFilePath))
            {
                var items = db.GetCollection<MyEvent>(MyEventDB);

                var existing = items.FindById(eventId);
                if (existing != null)
                {
                    items.Delete(eventId);
                    logger.Log($"{SchedulerResource.Log_Event_Delete} [{existing.ToString()}]", op, LogType.APP, eventId);
                }
            }
        }

        /// <summary>
        /// Chooses insert or update by whether evnt.Id is already stored, then logs either case
        /// with the operator.
        /// </summary>
        public void CreateOrUpdateEvent(MyEvent evnt, string op)
        {
            using (LiteDatabase db = new LiteDatabase(AppUtil.MyEventDBFilePath))
            {
                var items = db.GetCollection<MyEvent>(MyEventDB);

                var existing = items.FindById(evnt.Id);
                if (existing == null)
                {
                    // New records get the operator and current local time as creator; UpdatedBy
                    // stays as passed in.
                    evnt.CreatedBy = op;
                    evnt.CreatedAt = DateTime.Now;
                    items.Insert(evnt);
                }
                else
                {
                    // On update the stored creator and creation time are kept; the current
                    // operator goes to UpdatedBy.
                    evnt.CreatedBy = existing.CreatedBy;
                    evnt.CreatedAt = existing.CreatedAt;
                    evnt.UpdatedBy = op;
                    evnt.UpdatedAt = DateTime.Now;
                    items.Update(evnt);
                }
                logger.Log($"{SchedulerResource.Log_Event_CreateUpdate} [{evnt.ToString()}]", op, LogType.APP, evnt.Id);
            }
        }

        /// <summary>
        /// A blank LocationId is replaced by the master vendor Id on the returned object only; the
        /// stored record is unchanged. Returns null when the id is not found.
        /// </summary>
        public MyEvent getEventById(string id)
        {
            var masterVender = appMainService.getMasterVenderCfg();
            using (LiteDatabase db = new LiteDatabase(AppUtil.MyEventDBFilePath))
            {
                var itemCol = db.GetCollection<MyEvent>(MyEventDB);
                var item = itemCol.FindById(id);
                if (item != null && string.IsNullOrEmpty(item.LocationId)) item.LocationId = masterVender.Id;
                return item;
            }
        }

        public IList<MyEventDef> getEventDefs()
        {
            using(LiteDatabase db = new LiteDatabase(AppUtil.MyEventDBFilePath))
            {
                var defCol = db.GetCollection<MyEventDef>(MyEventDefDB);
                // ToList materializes the results before the database is disposed.
                return defCol.FindAll().ToList();
            }
        }

        /// <summary>
        /// Replaces all definitions: every stored one is deleted by Id, then each given one is
        /// inserted.
        /// </summary>
        public void updateEventDefs(List<MyEventDef> defs)
        {
            using(LiteDatabase db = new LiteDatabase(AppUtil.MyEventDBFilePath))
            {
                var defCol = db.GetCollection<MyEventDef>(MyEventDefDB);

                var items = defCol.FindAll().ToList();
                foreach (var item in items)
                {
                    defCol.Delete(item.Id);
                }

                foreach (var item in defs)
                {
                    defCol.Insert(item);
                }
            }
        }

        /// <summary>
        /// For each event, emits one dictionary per attendee for the base occurrence and then for
        /// each matching repeat day. An occurrence is kept when it starts before endDate and ends
        /// after startDate. Both result shapes carry Id, ColumnId, LocationId, StartDate, EndDate,
        /// Subject, Detail and BkColor.
        /// </summary>
        public List<Dictionary<string, object>> Parse(Dictionary<string, MyEventDef> defs, IList<MyEvent> evnts, DateTime startDate, DateTime endDate)
        {
            List<Dictionary<string, object>> res = new List<Dictionary<string, object>>();

            var masterVender = appMainService.getMasterVenderCfg();

            MyEventDef def;
            foreach (var evnt in evnts)
            {
                // Falls back to the first definition whose Name equals the event Subject when
                // EventDefId is empty or has no match.
                def = evnt.EventDefId != null && defs.ContainsKey(evnt.EventDefId) ? defs[evnt.EventDefId] : null;
                if(def == null)
                {
                    foreach(var defItem in defs.Values)
                    {
                        if(defItem.Name != null && defItem.Name.Equals(evnt.Subject))
                        {
                            def = defItem;
                            break;
                        }
                    }
                }

                DateTime eventStart = evnt.StartFrom;
                DateTime eventEnd = evnt.EndAt;

                // Duration is taken before all-day widening, so repeats reuse the raw span; 09:00
                // to 10:30 gives 90 minutes.
                double eventDuration = eventEnd.Subtract(eventStart).TotalMinutes;
                if (evnt.AllDayEvent)
                {
                    // All-day events span whole days: 3 Mar 14:00 to 3 Mar 15:00 becomes 3 Mar
                    // 00:00 to 4 Mar 00:00.
                    eventStart = eventStart.Date;
                    eventEnd = eventEnd.Date.AddDays(1);
                }

                if (!(eventStart >= endDate || eventEnd <= startDate))
                {
                    // An event with no attendees produces no entries at all.
                    if((evnt.Attendees) == null)
                    {
                        continue;
                    }
                    // Attendees is a comma-separated id list; empty pieces are skipped, so "a,,b,"
                    // yields a and b.
                    foreach (var attendeeId in evnt.Attendees.Split(','))
                    {
                        if(string.IsNullOrEmpty(attendeeId))
                        {
                            continue;
                        }

                        Dictionary<string, object> dict = new Dictionary<string, object>();
                        dict.Add("Id", evnt.Id);
                        dict.Add("ColumnId", attendeeId);
                        dict.Add("LocationId", evnt.LocationId);
                        dict.Add("StartDate", eventStart);
                        dict.Add("EndDate", eventEnd);
                        dict.Add("Subject", evnt.Subject);
                        dict.Add("Detail", evnt.Details);
                        // White is used when no definition matched by Id or name.
                        dict.Add("BkColor", def == null ? "#FFFFFFFF" : def.BkColor);

                        res.Add(dict);
                    }
                }

                // "NONE" means no repetition; anything else is read as a set of weekday digits.
                // An event without attendees has no repeats to show either.
                if ("NONE".Equals(evnt.Recur) || evnt.Attendees == null)
                {
                    continue;
                }

                // First candidate repeat day at the event's time of day. When RangeStart falls on
                // the same date as StartFrom the walk begins the next day, so the base occurrence
                // is not emitted twice. For StartFrom 5 Mar 09:00: RangeStart 5 Mar gives 6 Mar
                // 09:00, RangeStart 1 Mar gives 1 Mar 09:00. RangeStart must have a value here.
                DateTime recurDate;
                if (evnt.RangeStart.Value.Date.Equals(evnt.StartFrom.Date))
                {
                    recurDate = evnt.RangeStart.Value.Date.AddDays(1).AddMinutes(evnt.StartFrom.TimeOfDay.TotalMinutes);
                }
                else
                {
                    recurDate = evnt.RangeStart.Value.Date.AddMinutes(evnt.StartFrom.TimeOfDay.TotalMinutes);
                }

                if (evnt.AllDayEvent)
                {
                    // All-day repeats start at midnight.
                    recurDate = recurDate.Date;
                }

                // Counts every matching day from the series start, including days before
                // startDate, so RecurCount limits the whole series rather than the window.
                int recurCount = 0;


                int i = 0;
                // Walks one day at a time from recurDate; stops at the requested range end, at
                // RangeEnd, or once the matching-day count reaches RecurCount.
                while (true)
                {
                    DateTime recurStart = recurDate.AddDays(i);
                    DateTime recurEndDate = recurStart.AddMinutes(eventDuration);

                    if (evnt.AllDayEvent)
                    {
                        // All-day repeat ends are pushed to the following midnight, as for the
                        // base occurrence.
                        recurEndDate = recurEndDate.Date.AddDays(1);
                    }

                    if (recurStart >= endDate) break;

                    if (evnt.RangeEnd != null && recurStart >= evnt.RangeEnd) break;

                    if (evnt.RecurCount > 0 && recurCount >= evnt.RecurCount) break;

                    // Recur holds weekday digits as produced by DayOfWeekToIndex, so "135" repeats
                    // on Monday, Wednesday and Friday.
                    if (evnt.Recur.Contains(DayOfWeekToIndex(recurStart.DayOfWeek) + ""))
                    {
                        recurCount++;

                        // Drops repeats that end at or before startDate; the start bound was
                        // already enforced by the break above.
                        if (!(recurStart >= endDate) && !(recurEndDate <= startDate))
                        {
                            foreach (var attendeeId in evnt.Attendees.Split(','))
                            {
                                if(string.IsNullOrEmpty(attendeeId))
                                {
                                    continue;
                                }

                                Dictionary<string, object> dict = new Dictionary<string, object>();
                                dict.Add("Id", evnt.Id);
                                dict.Add("ColumnId", attendeeId);
                                dict.Add("StartDate", recurStart);
                                dict.Add("EndDate", recurEndDate);
                                dict.Add("Subject", evnt.Subject);
                                dict.Add("Detail", evnt.Details);
                                dict.Add("BkColor", def == null ? "#FFFFFFFF" : def.BkColor);

                                dict.Add("LocationId", evnt.LocationId);
                                res.Add(dict);
                            }
                        }
                    }
                i++;
                }
            }

            return res;
        }

        /// <summary>
        /// Maps Sunday to 0 through Saturday to 6, matching the Recur digit convention.
        /// </summary>
        private int DayOfWeekToIndex(DayOfWeek dow)
        {
            if (dow.Equals(DayOfWeek.Friday)) return 5;

            if (dow.Equals(DayOfWeek.Monday)) return 1;
            if (dow.Equals(DayOfWeek.Saturday)) return 6;
            if (dow.Equals(DayOfWeek.Sunday)) return 0;
            if (dow.Equals(DayOfWeek.Thursday)) return 4;
            if (dow.Equals(DayOfWeek.Tuesday)) return 2;
            if (dow.Equals(DayOfWeek.Wednesday)) return 3;
            return -1;
        }

        /// <summary>
        /// Returns events newest UpdatedAt first; a null or empty venderId returns every event.
        /// </summary>
        public IList<MyEvent> getAllEvent(string venderId)
        {
            using (LiteDatabase db = new LiteDatabase(AppUtil.MyEventDBFilePath))
            {
                var itemCol = db.GetCollection<MyEvent>(MyEventDB);
                if (string.IsNullOrEmpty(venderId))
                {
                    return itemCol.FindAll().OrderByDescending(x => x.UpdatedAt).ToList();
                }
                else
                {
                    return itemCol.Find(x => x.LocationId == venderId)
                                  .OrderByDescending(x => x.UpdatedAt).ToList();
                }
            }
        }
    }
}

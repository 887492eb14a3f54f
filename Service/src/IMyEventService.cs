/*
 * Declares calendar events. Events can be fetched for a date range and vender, either raw or as
 * parsed dictionaries. They can also be fetched by id, created or updated, deleted, and listed per
 * vender. Event definitions can be read and replaced.
 */
using System;
using System.Collections.Generic;
using Dto;
using Dao;
namespace Service
{
    public interface IMyEventService
    {
        IList<MyEvent> getEvents(DateTime start, DateTime end, string venderId);

        List<Dictionary<string, object>> getParsedEvents(DateTime start, DateTime end, string venderId);

        IList<Dictionary<string, object>> getParsedEvents(string evntId, DateTime start, DateTime end);

        void DeleteEventById(string eventId, string op);

        void CreateOrUpdateEvent(MyEvent evnt, string op);

        MyEvent getEventById(string id);

        IList<MyEventDef> getEventDefs();

        void updateEventDefs(List<MyEventDef> defs);
        /// <summary>
        /// Parse takes definitions keyed by string, the events and a date range, and returns the
        /// same list-of-dictionaries shape as getParsedEvents.
        /// </summary>
        List<Dictionary<string, object>> Parse(Dictionary<string,MyEventDef> defs, IList<MyEvent> evnts, DateTime startDate,
                                                   DateTime endDate);

        IList<MyEvent> getAllEvent(string venderId);
    }
}

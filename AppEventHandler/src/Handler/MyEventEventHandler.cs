/*
 * Dispatches scheduled-event events by name to the event service, covering event lookups, the
 * event definitions, create-or-update, delete and parsing over a date range. Each lookup writes
 * its own result field, except that FindAll and FindEventsByDate both fill Items, and both pass
 * the event's vendor id.
 */
using System;
using AppEvent.Event;
using AppEvent.Result;
using Service;


namespace AppEventHandler.Handler
{
    public class MyEventEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {

        public IMyEventService myService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            MyEventEvent evnt = Event as MyEventEvent;
            MyEventEventResult result = new MyEventEventResult(EventResult.Result);
            if (Event.getName().Equals(MyEventEvent.FindAll))
            {
                result.Items = myService.getAllEvent(evnt.VernderId);
            }
            if(Event.getName().Equals(MyEventEvent.LoadAllDefs))
            {
                result.Defs = myService.getEventDefs();
            }
            if(Event.getName().Equals(MyEventEvent.UpdateAllDefs))
            {
                myService.updateEventDefs(evnt.Defs);
            }
            if (Event.getName().Equals(MyEventEvent.MergeEvent))
            {
                myService.CreateOrUpdateEvent(evnt.Evnt, evnt.Op);
            }
            if (Event.getName().Equals(MyEventEvent.DeleteEventById))
            {
                myService.DeleteEventById(evnt.EventId, evnt.Op);
            }
            if (Event.getName().Equals(MyEventEvent.FindEventById))
            {
                result.Item = myService.getEventById(evnt.EventId);
            }
            if (Event.getName().Equals(MyEventEvent.FindEventsByDate))
            {
                result.Items = myService.getEvents(evnt.StartDate, evnt.EndDate,evnt.VernderId);
            }
            if (Event.getName().Equals(MyEventEvent.ParseEvnt))
            {
                // The end date is cut to midnight and moved forward one day before parsing, so the
                // whole end day is covered; for example an EndDate of the 5th at 14:30 becomes the
                // 6th at 00:00.
                result.Evnts = myService.getParsedEvents(evnt.EvntId, evnt.StartDate, evnt.EndDate.Date.AddDays(1));
            }
            return result;
        }
    }
}

using System;
using AppEvent.Event;
using AppEvent.Result;
using Service;


namespace AppEventHandler.Handler
{
    /// <summary>
    /// Handles calendar event requests; event names no branch matches return an empty result.
    /// </summary>
    public class MyEventEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {

        public IMyEventService myService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            MyEventEvent p = Event as MyEventEvent;
            MyEventEventResult r = new MyEventEventResult(EventResult.Result);
            if (Event.getName().Equals(MyEventEvent.FindAll))
            {
                // FindAll and FindEventsByDate both fill Items, filtered by the same vendor id.
                r.Items = myService.getAllEvent(p.VernderId);
            }
            if(Event.getName().Equals(MyEventEvent.LoadAllDefs))
            {
                r.Defs = myService.getEventDefs();
            }
            if(Event.getName().Equals(MyEventEvent.UpdateAllDefs))
            {
                myService.updateEventDefs(p.Defs);
            }
            if (Event.getName().Equals(MyEventEvent.MergeEvent))
            {
                myService.CreateOrUpdateEvent(p.Evnt, p.Op);
            }
            if (Event.getName().Equals(MyEventEvent.DeleteEventById))
            {
                myService.DeleteEventById(p.EventId, p.Op);
            }
            if (Event.getName().Equals(MyEventEvent.FindEventById))
            {
                r.Item = myService.getEventById(p.EventId);
            }
            if (Event.getName().Equals(MyEventEvent.FindEventsByDate))
            {
                r.Items = myService.getEvents(p.StartDate, p.EndDate,p.VernderId);
            }
            if (Event.getName().Equals(MyEventEvent.ParseEvnt))
            {
                // The end is moved to midnight after EndDate, so the whole end day is included; an
                // end of noon on the 5th becomes midnight starting the 6th.
                r.Evnts = myService.getParsedEvents(p.EvntId, p.StartDate, p.EndDate.Date.AddDays(1));
            }
            return r;
        }
    }
}

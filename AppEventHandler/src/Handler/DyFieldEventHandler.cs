/*
 * Dispatches a dynamic-field event by name to the property service, either loading a model's
 * fields into the result or saving the event's field list for that model.
 */
using System;
using AppEvent.Event;
using Service;
using AppEvent.Result;

namespace AppEventHandler.Handler
{
    public class DyFieldEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {

        public IDyPropertyService propertyService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            DyFieldEvent evnt = Event as DyFieldEvent;
            // The result is returned even when the name matches neither branch, carrying only what
            // its constructor set.
            DyFieldEventResult result = new DyFieldEventResult(EventResult.Result);
            if (Event.getName().Equals(DyFieldEvent.LoadAllFields))
            {
               result.DyFields = propertyService.GetModelFields(evnt.ModelName);
            }

            if (Event.getName().Equals(DyFieldEvent.UpdateAllFields))
            {
                propertyService.UpdatePropertiesForModel(evnt.ModelName, evnt.DyFields);
            }

            return result;
         }
    }
}

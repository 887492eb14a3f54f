/*
 * Dispatches item convertor events by name to the convertor service. Create-or-update and delete
 * run for their side effects, and both find events fill the same Dtos list on the result.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;
using System;

namespace AppEventHandler.Handler
{
    public class ItemConvertorEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IItemConvertorService convertorService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            ItemConvertorEvent evnt = Event as ItemConvertorEvent;
            ItemConvertorEventResult result = new ItemConvertorEventResult(EventResult.Result);

            if(Event.getName().Equals(ItemConvertorEvent.CreateOrUpdate))
            {
                convertorService.createOrUpdateCovertor(evnt.Dto, evnt.Op);
            }

            if(Event.getName().Equals(ItemConvertorEvent.DeleteById))
            {
                convertorService.removeConvertor(evnt.Id);
            }

            if (Event.getName().Equals(ItemConvertorEvent.FindAll))
            {
                result.Dtos = convertorService.getAllConvertors();
            }

            // This narrows the list to one item's convertors; because it shares Dtos with FindAll,
            // callers read the same field for either event.
            if (Event.getName().Equals(ItemConvertorEvent.FindByItemId))
            {
                result.Dtos = convertorService.getConvertorsByItemId(evnt.ItemId);
            }

            return result;
        }
    }
}

/*
 * Handles tax item events by name. GetAll puts the tax items from the service into the result,
 * Merge adds or updates the event's tax item, and DeleteById removes one by id.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;
using System;



namespace AppEventHandler.Handler
{
    public class TaxItemEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public ITaxItemService taxItemService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            TaxItemEvent evnt = Event as TaxItemEvent;
            TaxItemEventResult result = new TaxItemEventResult(EventResult.Result);

            if(Event.getName().Equals(TaxItemEvent.GetAll))
            {
                result.TaxItems = taxItemService.getAllTaxItems();
            }

            if(Event.getName().Equals(TaxItemEvent.Merge))
            {
                // Merge leaves the choice between adding and updating to addOrUpdateTaxItem.
                taxItemService.addOrUpdateTaxItem(evnt.TaxItem);
            }

            if(Event.getName().Equals(TaxItemEvent.DeleteById))
            {
                taxItemService.deleteById(evnt.ItemId);
            }

            return result;
        }
    }
}

using System;
using AppEvent.Event;
using AppEvent.Result;
using Service;


namespace AppEventHandler.Handler
{
    /// <summary>
    /// Handles inventory transaction events; every branch reads from the cast p, which is null for
    /// other event types.
    /// </summary>
    public class InventoryEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {
        public IInventoryService inventoryService { get; set; }
        public EventResult execute(IGenericEvent Event)
        {
            InventoryEvent p = Event as InventoryEvent;
            InventoryEventResult r = new InventoryEventResult(EventResult.Result);
            if (Event.getName().Equals(InventoryEvent.FindTransactionById))
            {
                // The lookup key for a find comes from itemId, while create and update take their
                // data from dto.
                r.Dto = inventoryService.getInventoryTransactionById(p.itemId);
            }
            if (Event.getName().Equals(InventoryEvent.CreateOrUpdateTransaction))
            {
                // Creates the transaction when no stored one has dto.Id and updates it otherwise,
                // so this one event does both jobs.
                if (inventoryService.getInventoryTransactionById(p.dto.Id) == null)
                    inventoryService.createTransaction(p.dto, p.Op);
                else
                    inventoryService.updateInventoryTransaction(p.dto, p.Op);
            }
            if (Event.getName().Equals(InventoryEvent.CreateTransaction))
            {
                inventoryService.createTransaction(p.dto, p.Op);
            }
            if (Event.getName().Equals(InventoryEvent.UpdateTransaction))
            {
                inventoryService.updateInventoryTransaction(p.dto, p.Op);
            }
            if (Event.getName().Equals(InventoryEvent.VoidTransaction))
            {
                inventoryService.cancelInventoryTransaction(p.itemId, p.Op);
            }
            if (Event.getName().Equals(InventoryEvent.MergeInTransaction))
            {
                inventoryService.mergeInInventoryTransaction(p.itemId, p.Op);
            }
            if (Event.getName().Equals(InventoryEvent.FindAllTransaction))
            {
                r.items = inventoryService.getAllInventoryTransactions();
            }
            // Providers and warehouses are fetched together so one request fills both lists.
            if (Event.getName().Equals(InventoryEvent.FindProvidersAndWarehouses))
            {
                r.Providers = inventoryService.getProviders();
                r.Warehouses = inventoryService.getWarehouses();
            }
            return r;
        }
    }
}

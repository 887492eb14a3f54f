/*
 * Maps inventory event names to inventory service calls, storing lookups on the result and running
 * creates, updates, voids and merges for their side effects. Several names reach the same service
 * methods. CreateOrUpdateTransaction chooses between createTransaction and
 * updateInventoryTransaction itself. CreateTransaction and UpdateTransaction each call one of them
 * directly.
 */
using System;
using AppEvent.Event;
using AppEvent.Result;
using Service;


namespace AppEventHandler.Handler
{
    /// <summary>
    /// Handles inventory transaction events; every branch reads from the cast evnt, which is null for
    /// other event types.
    /// </summary>
    public class InventoryEventHandler : AppEventHandler.Base.IGenericEventHandler<IGenericEvent>
    {
        public IInventoryService inventoryService { get; set; }
        public EventResult execute(IGenericEvent Event)
        {
            InventoryEvent evnt = Event as InventoryEvent;
            InventoryEventResult result = new InventoryEventResult(EventResult.Result);
            if (Event.getName().Equals(InventoryEvent.FindTransactionById))
            {
                result.Dto = inventoryService.getInventoryTransactionById(evnt.itemId);
            }
            if (Event.getName().Equals(InventoryEvent.CreateOrUpdateTransaction))
            {
                // The upsert first looks the transaction up by the DTO's Id. A null result means
                // it does not exist yet, so it is created. Otherwise the existing one is updated
                // with the same DTO and operator.
                if (inventoryService.getInventoryTransactionById(evnt.dto.Id) == null)
                    inventoryService.createTransaction(evnt.dto, evnt.Op);
                else
                    inventoryService.updateInventoryTransaction(evnt.dto, evnt.Op);
            }
            if (Event.getName().Equals(InventoryEvent.CreateTransaction))
            {
                inventoryService.createTransaction(evnt.dto, evnt.Op);
            }
            if (Event.getName().Equals(InventoryEvent.UpdateTransaction))
            {
                inventoryService.updateInventoryTransaction(evnt.dto, evnt.Op);
            }
            if (Event.getName().Equals(InventoryEvent.VoidTransaction))
            {
                inventoryService.cancelInventoryTransaction(evnt.itemId, evnt.Op);
            }
            if (Event.getName().Equals(InventoryEvent.MergeInTransaction))
            {
                inventoryService.mergeInInventoryTransaction(evnt.itemId, evnt.Op);
            }
            if (Event.getName().Equals(InventoryEvent.FindAllTransaction))
            {
                result.items = inventoryService.getAllInventoryTransactions();
            }
            // Providers and warehouses are fetched together for one event, so the result carries
            // both lists.
            if (Event.getName().Equals(InventoryEvent.FindProvidersAndWarehouses))
            {
                result.Providers = inventoryService.getProviders();
                result.Warehouses = inventoryService.getWarehouses();
            }
            return result;
        }
    }
}

/*
 * Routes in-store item events by name to the in-store item service, filling the typed result for
 * lookups and returning it unchanged after writes. Each branch is a separate if tested against the
 * event name, so a name that matches none returns the freshly built result. The transaction lookup
 * is the only branch that also uses the client and app services, and it calls them only after the
 * item service returned a transaction.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;
using System;

namespace AppEventHandler.Handler
{
    public class InStoreEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IInStoreService itemService { get; set; }

        public IClientService clientService { get; set; }

        public IAppMainService appService { get; set; }


        public EventResult execute(IGenericEvent Event)
        {
            // The cast yields null for any other event type, so every branch that reads evnt needs an
            // InStoreEvent.
            InStoreEvent evnt = Event as InStoreEvent;
            InStoreEventResult result = new InStoreEventResult(EventResult.Result);
            if (Event.getName().Equals(InStoreEvent.AddBatchInStoreItems))
            {
                itemService.addBatchInStoreItems(evnt.Items, evnt.VenderId, evnt.Op);
            }

            if (Event.getName().Equals(InStoreEvent.DeleteInStoreItemById))
            {
                itemService.deleteInStoreItemById(evnt.ItemId);
            }

            if (Event.getName().Equals(InStoreEvent.FindAllInStoreItemsByClientId))
            {
                // All of a client's in-store items go into ViewItems, while the consumable subset
                // goes into Items.
                result.ViewItems = itemService.findAllInStoreItemsByClientId(evnt.ClientId);
            }

            if (Event.getName().Equals(InStoreEvent.FindConsumableInStoreItemsByClientId))
            {
                result.Items = itemService.findConsumableInStoreItemsByClientId(evnt.ClientId);
            }

            if (Event.getName().Equals(InStoreEvent.GetInStoreItemById))
            {
                result.Item = itemService.getInStoreItemById(evnt.ItemId);
            }

            if (Event.getName().Equals(InStoreEvent.UpdateInStoreItem))
            {
                itemService.updateInStoreItem(evnt.Item, evnt.Op);
            }

            if (Event.getName().Equals(InStoreEvent.GetCreditByCustId))
            {
                result.CustCredit = itemService.getCreditsByCustId(evnt.CustId);
            }

            if (Event.getName().Equals(InStoreEvent.GetInStoreTransactionById))
            {
                result.TransactionDto = itemService.getTransactionById(evnt.TransactionId);
                // The customer and vendor lookups take their ids from the fetched transaction, so
                // they are skipped when no transaction is found, and Cust and Vender stay unset.
                if(result.TransactionDto != null)
                {
                    result.Cust = clientService.FindPatientById(result.TransactionDto.CustId);
                    result.Vender = appService.getVenderCfgById(result.TransactionDto.VenderId);
                }
            }

            return result;
        }
    }
}

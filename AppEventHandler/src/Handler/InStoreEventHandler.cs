using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;
using System;

namespace AppEventHandler.Handler
{
    /// <summary>
    /// Handles in-store item events by matching the event name against each known name in turn;
    /// each branch runs on its own, and names no branch matches return the empty result unchanged.
    /// </summary>
    public class InStoreEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IInStoreService itemService { get; set; }

        public IClientService clientService { get; set; }

        public IAppMainService appService { get; set; }


        public EventResult execute(IGenericEvent Event)
        {
            // The cast yields null for any other event type, so every branch that reads p needs an
            // InStoreEvent.
            InStoreEvent p = Event as InStoreEvent;
            InStoreEventResult r = new InStoreEventResult(EventResult.Result);
            if (Event.getName().Equals(InStoreEvent.AddBatchInStoreItems))
            {
                itemService.addBatchInStoreItems(p.Items, p.VenderId, p.Op);
            }

            if (Event.getName().Equals(InStoreEvent.DeleteInStoreItemById))
            {
                itemService.deleteInStoreItemById(p.ItemId);
            }

            if (Event.getName().Equals(InStoreEvent.FindAllInStoreItemsByClientId))
            {
                r.ViewItems = itemService.findAllInStoreItemsByClientId(p.ClientId);
            }

            if (Event.getName().Equals(InStoreEvent.FindConsumableInStoreItemsByClientId))
            {
                r.Items = itemService.findConsumableInStoreItemsByClientId(p.ClientId);
            }

            if (Event.getName().Equals(InStoreEvent.GetInStoreItemById))
            {
                r.Item = itemService.getInStoreItemById(p.ItemId);
            }

            if (Event.getName().Equals(InStoreEvent.UpdateInStoreItem))
            {
                itemService.updateInStoreItem(p.Item, p.Op);
            }

            if (Event.getName().Equals(InStoreEvent.GetCreditByCustId))
            {
                r.CustCredit = itemService.getCreditsByCustId(p.CustId);
            }

            if (Event.getName().Equals(InStoreEvent.GetInStoreTransactionById))
            {
                // The customer and vendor are looked up only when the transaction exists; on a
                // missing id all three fields stay unset.
                r.TransactionDto = itemService.getTransactionById(p.TransactionId);
                if(r.TransactionDto != null)
                {
                    r.Cust = clientService.FindPatientById(r.TransactionDto.CustId);
                    r.Vender = appService.getVenderCfgById(r.TransactionDto.VenderId);
                }
            }

            return r;
        }
    }
}

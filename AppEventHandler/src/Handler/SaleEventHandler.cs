/*
 * Answers sale record queries by event name through the sale record service, filling SaleItems,
 * Records, SaleRecord or SaleRecords on the result. Searches and exports filter by date range and
 * vendor, and the search also filters by resource; the other branches look records up by order id,
 * client or record id.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Dto;
using Service;
using System;
using System.Collections.Generic;


namespace AppEventHandler.Handler
{
    public class SaleEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public ISaleRecordService service { get; set; }
        public EventResult execute(IGenericEvent Event)
        {
            SaleEvent evnt = Event as SaleEvent;
            SaleEventResult result = new SaleEventResult(EventResult.Result);

            if (Event.getName().Equals(SaleEvent.Search))
            {
                result.SaleItems = service.getSaleItems(evnt.StartDate, evnt.EndDate, evnt.ResourceId, evnt.VenderId);
            }

            if(Event.getName().Equals(SaleEvent.GetSaleRecordForExport))
            {
                result.Records = service.getSaleRecordForExport(evnt.StartDate, evnt.EndDate, evnt.VenderId);
            }

            if(Event.getName().Equals(SaleEvent.FindByOrderId))
            {
                result.SaleRecord = service.getSaleItemByOrderItemId(evnt.OrderId);
            }

            if(Event.getName().Equals(SaleEvent.GetSaleItemsByOrderIds))
            {
                // A fresh list is built and one record is added per order id, in order, using the
                // same single lookup as FindByOrderId. Each returned value is appended as is, so
                // the list has exactly as many entries as OrderIds.
                result.SaleRecords = new List<SaleRecordDto>();
                foreach(string id in evnt.OrderIds)
                {
                    result.SaleRecords.Add( service.getSaleItemByOrderItemId(id));
                }
            }

            if(Event.getName().Equals(SaleEvent.FindBillableItemByClientId))
            {
                result.SaleRecords = service.getBillableItems(evnt.ClientId, evnt.VenderId);
            }
            if(Event.getName().Equals(SaleEvent.FindById))
            {
                result.SaleRecord = service.getSaleItemById(evnt.SaleRecordId);
            }
            return result;
            
        }
    }
}

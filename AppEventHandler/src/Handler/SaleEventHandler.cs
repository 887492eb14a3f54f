using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Dto;
using Service;
using System;
using System.Collections.Generic;


namespace AppEventHandler.Handler
{
    /// <summary>
    /// Handles sales record queries for date ranges, orders, clients and single records.
    /// </summary>
    public class SaleEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public ISaleRecordService service { get; set; }
        public EventResult execute(IGenericEvent Event)
        {
            SaleEvent p = Event as SaleEvent;
            SaleEventResult r = new SaleEventResult(EventResult.Result);

            if (Event.getName().Equals(SaleEvent.Search))
            {
                // Search filters by resource and vendor; the export query filters by vendor only.
                r.SaleItems = service.getSaleItems(p.StartDate, p.EndDate, p.ResourceId, p.VenderId);
            }

            if(Event.getName().Equals(SaleEvent.GetSaleRecordForExport))
            {
                r.Records = service.getSaleRecordForExport(p.StartDate, p.EndDate, p.VenderId);
            }

            if(Event.getName().Equals(SaleEvent.FindByOrderId))
            {
                r.SaleRecord = service.getSaleItemByOrderItemId(p.OrderId);
            }

            if(Event.getName().Equals(SaleEvent.GetSaleItemsByOrderIds))
            {
                r.SaleRecords = new List<SaleRecordDto>();
                // One lookup runs per order id, and the results stay in input order; a lookup that
                // returns null still adds a null entry.
                foreach(string id in p.OrderIds)
                {
                    r.SaleRecords.Add( service.getSaleItemByOrderItemId(id));
                }
            }

            if(Event.getName().Equals(SaleEvent.FindBillableItemByClientId))
            {
                r.SaleRecords = service.getBillableItems(p.ClientId, p.VenderId);
            }
            if(Event.getName().Equals(SaleEvent.FindById))
            {
                r.SaleRecord = service.getSaleItemById(p.SaleRecordId);
            }
            return r;
            
        }
    }
}

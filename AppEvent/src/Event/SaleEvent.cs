/*
 * Holds the inputs for one sale record operation, chosen by passing one of the static names to the
 * constructor. An order id or list of order ids, a nullable date range and resource, vendor,
 * client or sale record ids carry the search and lookup criteria. The overrides create
 * SaleEventResult objects named for success or fault.
 */
using Dto;
using System;
using System.Collections.Generic;

namespace AppEvent.Event {
    [Serializable]
    public class SaleEvent : BaseEvent {

        public static String Search = "SaleEvent.Search";
        public static String GetSaleRecordForExport = "SaleEvent.GetSaleRecordForExport";
        public static String FindBillableItemByClientId = "SaleEvent.FindBillableItemByClientId";
        public static String FindByOrderId = "SaleEvent.FindByOrderId";
        public static String FindById = "SaleEvent.FindById";
        public static String GetSaleItemsByOrderIds = "SaleEvent.GetSaleItemsByOrderIds";

        public String OrderId { get; set; }
        /// <summary>
        /// The list form serves multi-order lookups, while OrderId above holds a single order.
        /// </summary>
        public List<String> OrderIds { get; set; }

        /// <summary>
        /// Both bounds start null, so a range left unset stays null.
        /// </summary>
        public DateTime? StartDate = null;
        public DateTime? EndDate = null;

        public String ResourceId = null;
        public String VenderId = null;
        public String ClientId = null;
        public String SaleRecordId = null;

        public SaleEvent(String eventName) : base(eventName) { }

      
        public override EventResult FaultResult()
        {
            return new AppEvent.Result.SaleEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new AppEvent.Result.SaleEventResult(EventResult.Result);
        }

        override public String[] getAsyncEvents()
        {
            // Lists all six declared names in their declared order, building a new array on each
            // call.
            return new String[] {
                Search, 
                GetSaleRecordForExport, 
                FindBillableItemByClientId,
                FindByOrderId,
                FindById,
                GetSaleItemsByOrderIds}; 
        }
    }
}

/*
 * Holds the inputs for one invoice operation, chosen by passing one of the static names to the
 * constructor. Ids, invoice number, appointment id, addresses, comment, logo flag, a date range,
 * sale records or their ids, order ids and a vendor id cover the different lookups and creation
 * paths. The overrides create InvoiceEventResult objects named for success or fault.
 */
using Dto;
using System;
using System.Collections.Generic;

namespace AppEvent.Event {
    [Serializable]
    public class InvoiceEvent : BaseEvent {

        public String Comment { get; set; }
        /// <summary>
        /// Defaults to false, so no logo is requested unless the caller sets it.
        /// </summary>
        public Boolean NeedLogo = false;

        public static String Find  = "InvoiceEvent.Find";
        public static String FindForPayment = "InvoiceEvent.FindForPayment";
        public static String FindPaymentInfo = "InvoiceEvent.FindPaymentInfo";
        public static String DeleteById  = "InvoiceEvent.DeleteById";
        public static String FindByInvoiceNo = "InvoiceEvent.FindByInvoiceNo";
        public static String FindByAppt = "InvoiceEvent.FindByAppt";
        public static String Create = "InvoiceEvent.Create";
        public static String GetAllInvoiceItem = "InvoiceEvent.GetAllInvoiceItem";
        public static String GetPaidItem = "InvoiceEvent.GetPaidItem";
        public static String GetItemWithBalance = "InvoiceEvent.GetItemWithBalance";
        public static String GetItemByInvoiceId = "InvoiceEvent.GetItemByInvoiceId";
        public static String GetInvoiceInfo = "InvoiceEvent.GetInvoiceInfo";

        public static String CreateInvoceFromSaleRecords = "InvoiceEvent.CreateInvoceFromSaleRecords";
        public static String CreateInvoceFromOrderIds = "InvoiceEvent.CreateInvoceFromOrderIds";

        public String InvoiceId;
        public String RefId;
        /// <summary>
        /// An int rather than a string like InvoiceId, so it reads 0 when never set.
        /// </summary>
        public int InvoiceNo;
        public String ApptId;
        public string ShipTo;
        public string BillTo;

        /// <summary>
        /// Holds full sale record DTOs, whereas SaleRecordIds and OrderIds below carry only id
        /// strings.
        /// </summary>
        public IList<SaleRecordDto> SaleRecords;

        public InvoiceEvent(String eventName) : base(eventName) { }

        /// <summary>
        /// Nullable, so an unset bound stays null instead of defaulting to DateTime.MinValue.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }

        public IList<string> SaleRecordIds { get; set; }
        public IList<string> OrderIds { get; set; }


        public string VenderId { get; set; }

        override public EventResult FaultResult()
        {
            return new AppEvent.Result.InvoiceEventResult(EventResult.Fault);
        }

        override public EventResult SuccessResult()
        {
            return new AppEvent.Result.InvoiceEventResult(EventResult.Result);
        }

        override public String[] getAsyncEvents()
        {
            // Lists 10 of the 14 declared names; DeleteById, Create, CreateInvoceFromSaleRecords
            // and CreateInvoceFromOrderIds are the ones left out.
            return new String[] { 
                Find, 
                FindForPayment,
                FindPaymentInfo,
                FindByInvoiceNo,
                FindByAppt,
                GetAllInvoiceItem,
                GetPaidItem,
                GetItemWithBalance,
                GetItemByInvoiceId,
                GetInvoiceInfo}; 
        }

    }
}

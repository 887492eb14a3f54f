/*
 * Holds the inputs for one payment operation, chosen by passing one of the static names to the
 * constructor. Invoice and account ids, amount, pay type and note serve paying, while a date
 * range, customer and vendor filters, a payment id, a PaymentDto and a list of payment methods
 * serve lookup and update. The overrides create PaymentEventResult objects named for success or
 * fault.
 */
using Dto;
using System;
using System.Collections.Generic;

namespace AppEvent.Event
{
    [Serializable]
    public class PaymentEvent : BaseEvent {

        public static String Pay = "PaymentEvent.Pay";
        public static String ChargeCredits = "PaymentEvent.ChargeCredits";
        public static String Find = "PaymentEvent.Find";
        public static String Search = "PaymentEvent.Search";
        public static String FindById = "PaymentEvent.FindById";

        public static String GetInvoicePaymentSum = "PaymentEvent.GetInvoicePaymentSum";

        public static String UpdatePayment = "PaymentEvent.UpdatePayment";

        public static String LoadPaymentMethods = "PaymentEvent.LoadPaymentMethods";
        public static String UpdatePaymentMethods = "PaymentEvent.UpdatePaymentMethods";

        public String InvoiceId;
        public String AccountId;
        /// <summary>
        /// A decimal field, so it reads 0 when never set.
        /// </summary>
        public decimal Amount;
        public String PayType;
        public String Note;

        public PaymentEvent(String eventName) : base(eventName) { }

        /// <summary>
        /// Nullable, so a missing bound stays null rather than taking a default date.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }

        public string CustomerName { get; set; }

        public string CustomerId { get; set; }

        public string VenderId { get; set; }

        public string PaymentId { get; set; }

        public List<PaymentMethodDto> PaymentMethods { get; set; }
        public PaymentDto Payment { get; set; }

        override public EventResult FaultResult()
        {
            return new AppEvent.Result.PaymentEventResult(EventResult.Fault);
        }

        override public EventResult SuccessResult()
        {
            return new AppEvent.Result.PaymentEventResult(EventResult.Result);
        }

        override public String[] getAsyncEvents()
        {
            // Lists six of the nine declared names; Pay, ChargeCredits and UpdatePaymentMethods
            // are left out, while UpdatePayment is included.
            return new String[] {
                Find,
                Search,
                FindById,
                GetInvoicePaymentSum,
                UpdatePayment,
                LoadPaymentMethods
            }; 
        }
    }
}

/*
 * Routes payment events to the injected paymentService and returns a PaymentEventResult holding
 * whatever the matched call produced. The event is cast to PaymentEvent, and every name check runs
 * in turn. The result therefore carries only the field set by the matching block, and write-only
 * operations such as the updates leave it empty.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Dto;
using Service;
using System;

namespace AppEventHandler.Handler
{
    public class PaymentEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IPaymentService paymentService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            PaymentEvent myEvent = Event as PaymentEvent;
            PaymentEventResult result = new PaymentEventResult(EventResult.Result);

            // Pay
            if(Event.getName().Equals(PaymentEvent.Pay))
            {
                // The payment time is the server's local DateTime.Now at handling time, not a
                // value taken from the event. The service's return value is stored in result.Id.
                result.Id = paymentService.PayInvoice(myEvent.InvoiceId, myEvent.AccountId,
                    myEvent.Amount, myEvent.PayType, DateTime.Now,
                    myEvent.Note, myEvent.Op, myEvent.VenderId);
            }

            // Find
            if(Event.getName().Equals(PaymentEvent.Find))
            {
                result.Payments = paymentService.findByInvoiceId(myEvent.InvoiceId);
            }

            // FindById
            if(Event.getName().Equals(PaymentEvent.FindById))
            {
                result.Payment = paymentService.findById(myEvent.PaymentId);
            }

            // Search
            if(Event.getName().Equals(PaymentEvent.Search))
            {
                // Search passes six filters straight to the service, including Op and VenderId.
                result.PaymentItems = paymentService.search(myEvent.StartDate, myEvent.EndDate, myEvent.CustomerName, myEvent.CustomerId, myEvent.Op, myEvent.VenderId);
            }

            // GetInvoicePaymentSum
            if(Event.getName().Equals(PaymentEvent.GetInvoicePaymentSum))
            {
                result.PaymentSum = paymentService.getInvoicePaymentSum(myEvent.InvoiceId);
            }

            // UpdatePayment
            if(Event.getName().Equals(PaymentEvent.UpdatePayment))
            {
                paymentService.updatePayment(myEvent.Payment, myEvent.Op);
            }

            // LoadPaymentMethods
            if (Event.getName().Equals(PaymentEvent.LoadPaymentMethods))
            {
                result.PaymentMethods = paymentService.getAllPaymentMethods();
            }

            // UpdatePaymentMethods
            if (Event.getName().Equals(PaymentEvent.UpdatePaymentMethods))
            {
                paymentService.updatePaymentMethods(myEvent.PaymentMethods, myEvent.Op);
            }

            // Charging in-store credit uses the same AccountId, Amount, PayType and Note fields as
            // Pay but takes no InvoiceId. It is also stamped with local DateTime.Now, and the
            // service's transaction object is returned in InStoreTransaction.
            if (Event.getName().Equals(PaymentEvent.ChargeCredits))
            {
                result.InStoreTransaction = paymentService.chargeInStoreCredit(myEvent.AccountId, myEvent.Amount, myEvent.PayType,
                    DateTime.Now, myEvent.Note, myEvent.Op, myEvent.VenderId);
            }

            return result;
        }
    }
}

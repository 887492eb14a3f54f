/*
 * Answers billing queries through the injected billing service: the all, billed and unbilled item
 * lists, each filtered by the event's StartDate, EndDate and VenderId, and a single billing item
 * looked up by ApptId. Results go to Items or Item of a BillingEventResult that starts in the
 * Result state, and an unknown name returns it empty.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using AppResource;
using Service;

namespace AppEventHandler.Handler
{
    public class BillingEventHandler: IGenericEventHandler<IGenericEvent>
    {
      
        public IBillingService billingService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            BillingEvent evnt = Event as BillingEvent;
            BillingEventResult result = new BillingEventResult(EventResult.Result);

           if(Event.getName().Equals(BillingEvent.GetAllBilllingItem))
           {
               result.Items = billingService.getAllBilllingItem(evnt.StartDate, evnt.EndDate,evnt.VenderId);
           }

           if (Event.getName().Equals(BillingEvent.GetBilledItem))
           {
               result.Items = billingService.getBilledItem(evnt.StartDate, evnt.EndDate, evnt.VenderId);
           }


           if (Event.getName().Equals(BillingEvent.GetUnBilledItem))
           {
               result.Items = billingService.getUnBilledItem(evnt.StartDate, evnt.EndDate, evnt.VenderId);
           }

           if (Event.getName().Equals(BillingEvent.GetBillingItemByApptId))
           {
               result.Item = billingService.getBillingItemByApptId(evnt.ApptId);
           }

            return result;
        }

    }
}

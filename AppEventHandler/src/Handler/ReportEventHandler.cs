/*
 * Builds report data by event name. The AR report gets both its item rows and payment sums for the
 * event's date range and vendor, while the customer referral report uses only the date range.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;
using System;

namespace AppEventHandler.Handler
{
    public class ReportEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IReportService reportService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            ReportEvent evnt = Event as ReportEvent;
            ReportEventResult result = new ReportEventResult(EventResult.Result);
           
            if(Event.getName().Equals(ReportEvent.ARReport))
            {
                // Both AR queries take the same start, end and vendor, so items and sums cover the
                // same period.
                result.ARReportAItems = reportService.getDataForARSumReport(evnt.StartDate,evnt.EndDate, evnt.VenderId);
                result.PaySums = reportService.getPaySumsForARSumReport(evnt.StartDate, evnt.EndDate, evnt.VenderId);
            }

            if(Event.getName().Equals(ReportEvent.CustReferral))
            {
                result.CustReferralItems = reportService.getDataForCustReferral(evnt.StartDate, evnt.EndDate);
            }
            return result;
        }
    }
}

using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;
using System;

namespace AppEventHandler.Handler
{
    /// <summary>
    /// Builds report data for the date range in the event.
    /// </summary>
    public class ReportEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IReportService reportService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            ReportEvent p = Event as ReportEvent;
            ReportEventResult r = new ReportEventResult(EventResult.Result);
           
            if(Event.getName().Equals(ReportEvent.ARReport))
            {
                // The AR report needs two queries over the same range and vendor: the line items
                // and the payment sums.
                r.ARReportAItems = reportService.getDataForARSumReport(p.StartDate,p.EndDate, p.VenderId);
                r.PaySums = reportService.getPaySumsForARSumReport(p.StartDate, p.EndDate, p.VenderId);
            }

            if(Event.getName().Equals(ReportEvent.CustReferral))
            {
                // The referral report takes no vendor id.
                r.CustReferralItems = reportService.getDataForCustReferral(p.StartDate, p.EndDate);
            }
            return r;
        }
    }
}

/*
 * Answers the GetInfo event with summary figures: the appointment count and value from the
 * appointment service, and the client count, which is stored in TotalCuts. Any other event name
 * returns an empty Result.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;

namespace AppEventHandler.Handler
{
    public class AppInfoEventHandler: IGenericEventHandler<IGenericEvent>
    {
        public IApptService apptService { get; set; }
        public IClientService clientService { get; set; }
        public EventResult execute(IGenericEvent Event)
        {
            AppInfoEvent evnt = Event as AppInfoEvent;
            AppInfoEventResult result = new AppInfoEventResult(EventResult.Result);

            if(Event.getName().Equals(AppInfoEvent.GetInfo))
            {
                result.TotalAppts = apptService.getApptCount();
                result.TotalCuts = clientService.getClientCount();
                result.ApptValue = apptService.getApptValue();
            }
            return result;
        }
    }
}

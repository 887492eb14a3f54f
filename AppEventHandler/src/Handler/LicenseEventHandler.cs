/*
 * Load fills result.LicenseStr from appService, and Update passes the event's LicenseStr on to be
 * stored. Any other event name returns an empty result.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using Service;
using Dto;
using System;

namespace AppEventHandler.Handler
{
    /// <summary>
    /// Loads or stores the licence text as a plain string through the app service.
    /// </summary>
    public class LicenseEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IAppMainService appService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            LicenseEvent myEvent = Event as LicenseEvent;
            LicenseEventResult result = new LicenseEventResult(EventResult.Result);

            // Load
            if(Event.getName().Equals(LicenseEvent.Load))
            {
                result.LicenseStr = appService.getLicense();
            }

            // Update
            if(Event.getName().Equals(LicenseEvent.Update))
            {
                // Update leaves the result empty, so the caller receives no confirmation value.
                appService.updateLicense(myEvent.LicenseStr); 
            }

            return result;
        }
    }
}

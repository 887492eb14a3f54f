/*
 * Holds a license operation request, either Load or Update, with the license text and a flag
 * string. The overrides create LicenseEventResult objects named for success or fault.
 */
using Dto;
using System;

namespace AppEvent.Event {
    [Serializable]
    public class LicenseEvent : BaseEvent {


        public static String Load = "LicenseEvent.Load";
        public static String Update = "LicenseEvent.Update";


        public String LicenseStr;
        public String TFlag;

       

        public LicenseEvent(String eventName) : base(eventName) { }

        public override EventResult FaultResult()
        {
            return new AppEvent.Result.LicenseEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new AppEvent.Result.LicenseEventResult(EventResult.Result);
        }

        override public String[] getAsyncEvents()
        {
            // Only Load is listed; Update is left out.
            return new String[] { Load }; 
        }


    }
}

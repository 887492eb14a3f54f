/*
 * Holds the inputs for one service operation, chosen by passing one of the static names to the
 * constructor. A category id, an id or a ServiceDto carries what that operation needs. The
 * overrides create MyServEventResult objects named for success or fault.
 */
using Dto;
using System;

namespace AppEvent.Event {
    [Serializable]
    public class MyServEvent : BaseEvent {

        public static String Merge = "MyServEvent.Merge";
        public static String FindActive = "MyServEvent.FindActive";
        public static String FindAll = "MyServEvent.FindAll";
        public static String FindByCatId = "MyServEvent.FindByCatId";
        public static String Find = "MyServEvent.Find";

        public string CatId;
        public string Id;

        /// <summary>
        /// Starts null, so operations that need a ServiceDto need the caller to assign it.
        /// </summary>
        public ServiceDto Service = null;
        
        public MyServEvent(String eventName) : base(eventName) { }


        public override EventResult FaultResult()
        {
            return new AppEvent.Result.MyServEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new AppEvent.Result.MyServEventResult(EventResult.Result);
        }

        override public String[] getAsyncEvents()
        {
            // Lists four of the five declared names; Merge is the one left out.
            return new String[] { 
                FindActive, 
                FindAll, 
                FindByCatId, 
                Find}; 
        }

    }
}

/*
 * Holds the inputs for one customer operation, chosen by passing one of the static name strings to
 * the constructor. The caller fills only the fields that operation needs, such as ids, name,
 * phone, a ClientDto, a row limit or a status filter. The overrides pair the request with
 * CustEventResult objects named for success or fault.
 */
using Dto;
using System;

namespace AppEvent.Event {
    [Serializable]
    public class CustEvent : BaseEvent {

        public static String GetNewDto = "CustEvent.GetNewDto";
        public static String Find = "CustEvent.Find";
        public static String FindAll = "CustEvent.FindAll";
        public static String FindAllForExport = "CustEvent.FindAllForExport";
        public static String Update = "CustEvent.Update";
        public static String Delete = "CustEvent.Delete";
        public static String Create = "CustEvent.Create";
        public static String Count = "CustEvent.Count";
        public static String FindRefersAndLabels = "CustEvent.FindRefersAndLabels";
        public static String FindById = "CustEvent.FindById";
        public static String FindTranItemsByCustId = "CustEvent.FindTranItemsByCustId";

        public string FileNo = null;
        public string PatientNo = null;
        public string VenderId = null;

        public string CustId = null;
        public string CustName = null;
        public string Tel = null;
        public ClientDto Cust = null;
        /// <summary>
        /// Defaults to -1, below any real customer count, so an unset limit can be told apart from
        /// an explicit 0.
        /// </summary>
        public int MaxCustomers = -1;

        public Common.ClientStatus CustStatus = Common.ClientStatus.Active;

        public CustEvent(String eventName) : base(eventName) { }

        public override EventResult FaultResult()
        {
            // Named EventResult.Fault, so the result's Success property reads false.
            return new AppEvent.Result.CustEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            // Named EventResult.Result, the only name for which Success reads true.
            return new AppEvent.Result.CustEventResult(EventResult.Result);
        }

       
        override public String[] getAsyncEvents()
        {  
            // A new array is built on every call and holds 9 of the 11 declared names; Update and
            // Create are the two left out.
            return new String[] { 
                GetNewDto, 
                Find, 
                FindAll,
                FindAllForExport,
                Delete,
                Count,
                FindRefersAndLabels,
                FindById,
                FindTranItemsByCustId
            }; 
        }


    }
}

/*
 * Defines one concrete event type per area of the application. Each is a serializable request that
 * names its operation with one of its own string constants and carries that operation's parameters
 * in public fields. Every type pairs FaultResult and SuccessResult with its own result class,
 * built with EventResult.Fault or EventResult.Result, so a handler can answer an event without
 * knowing its concrete type. Each getAsyncEvents override lists the names the BaseEvent
 * constructor marks async; unlisted names stay synchronous. The constants are static but not
 * readonly, and their string values, not the field names, are what get compared.
 */
using System;
using System.Collections.Generic;
using AppEvent.Result;
using Dto;
using AppEvent.Event;

namespace AppEvent.Event
{
    /// <summary>
    /// Carries login and logout requests. The credentials travel in the inherited UserName, Pass
    /// and ProdVer fields that setLogiInfo fills. [Serializable] lets EventUtil's BinaryFormatter
    /// write the event, and every object its fields reference must be serializable as well; the
    /// same holds for each event type below.
    /// </summary>
    [Serializable]
    public class AccessEvent : BaseEvent
    {
        /// <summary>
        /// Any string is accepted and stored as the name. A string that is not in getAsyncEvents is
        /// simply never marked async.
        /// </summary>
        public AccessEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
        public static String Login = "AccessEvent.Login"; 
        public static String Logout = "AccessEvent.Logout";

        /// <summary>
        /// Each call builds a new result object with the fault or result code, and nothing is
        /// cached on the event. Every class below repeats this pattern with its own result type.
        /// </summary>
        public override EventResult FaultResult()
        {
            return new AccessEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new AccessEventResult(EventResult.Result);
        }

        /// <summary>
        /// Only Login is listed, so new AccessEvent(AccessEvent.Login) gets _async true while an
        /// event named AccessEvent.Logout stays synchronous.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                AccessEvent.Login
            };
        }
    }

    /// <summary>
    /// Requests that read or change application configuration: the whole config, vendor
    /// configurations by id, notification settings, a licence string and single key/value settings.
    /// Each name uses a different subset of the fields below, and nothing here checks that the
    /// matching ones are filled in.
    /// </summary>
    [Serializable]
    public class AppCfgEvent : BaseEvent
    {
        public AppCfgEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
        public static String Load = "AppCfgEvent.LoadCfg";
        public static String Update = "AppCfgEvent.UpdateCfg";
        public static String LoadVenderCfg = "AppCfgEvent.LoadVenderCfg";
        public static String GetVenderCfgById = "AppCfgEvent.GetVenderCfgById";
        public static String DeleteVenderCfgById = "AppCfgEvent.DeleteVenderCfgById";
        public static String AddOrUpdateVenderCfg = "AppCfgEvent.AddOrUpdateVenderCfg";
        public static String UpdateNotifyCfg = "AppCfgEvent.UpdateNotifyCfg";
        public static String UpdateSetting = "AppCfgEvent.UpdateSetting";
        public static String GetSetting = "AppCfgEvent.GetSetting";

        //---

        public string VenderCfgId;
        public VenderCfgDto VenderCfg { get; set; }
        public NotifyCfg NotifyCfg { get; set; }

        /// <summary>
        /// Cfg and OtherCfg start null, so a handler reading them must cope with a payload the
        /// sender never set.
        /// </summary>
        public AppCfgDto Cfg = null;
        public OtherCfg OtherCfg = null;
        public string LicenseStr { get; set; }

        public override EventResult FaultResult()
        {
            return new AppCfgEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new AppCfgEventResult(EventResult.Result);
        }

        /// <summary>
        /// The four read operations are async. Update, DeleteVenderCfgById, AddOrUpdateVenderCfg,
        /// UpdateNotifyCfg and UpdateSetting stay synchronous.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                AppCfgEvent.Load,
                AppCfgEvent.LoadVenderCfg,
                AppCfgEvent.GetVenderCfgById,
                AppCfgEvent.GetSetting
            };
        }

        public Common.SettingKey SettingKey { get; set; }
        public string SettingValue { get; set; }
    }
}

namespace AppEvent.Event
{
    /// <summary>
    /// Carries the Prepare request and its options: a flag asking for sample data and an expected
    /// database version string.
    /// </summary>
    [Serializable]
    public class AppBaseEvent : BaseEvent
    {
        public AppBaseEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
        public static String Prepare = "AppEvent.Prepare";

        /// <summary>
        /// Stays false unless the sender sets it.
        /// </summary>
        public bool createSampleData = false;
        public string ExpectedDbVersion;

        public override EventResult FaultResult()
        {
            return new AppBaseEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new AppBaseEventResult(EventResult.Result);
        }

        /// <summary>
        /// The list is empty rather than null, so Contains runs and always returns false. Every
        /// AppBaseEvent therefore starts synchronous, and only setting Asycn afterwards changes
        /// that.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
            };
        }
    }
}

namespace AppEvent.Event
{
    /// <summary>
    /// Appointment requests. They cover merging, lookups by id, date range, status, customer,
    /// column, location or invoice, medical records, and status changes such as check-in, close,
    /// cancel and reopen.
    /// </summary>
    [Serializable]
    public class ApptEvent : BaseEvent
    {
        public ApptEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
        public static String Merge = "ApptEvent.Merge";
        public static String FindItems = "ApptEvent.FindItems";
        public static String FindHistoryItemsByCustId = "ApptEvent.FindHistoryItemsByCustId";
        public static String MergeMedicalRecord = "ApptEvent.MergeMedicalRecord";
        public static String GetMedicalRecordById = "ApptEvent.GetMedicalRecordById";
        public static String GetMedicalRecordByApptId = "ApptEvent.GetMedicalRecordByApptId";
        public static String FindItem = "ApptEvent.FindItem";
        public static String FindItemsInProcess = "ApptEvent.FindItemsInProcess";
        public static String CheckIn = "ApptEvent.CheckIn";
        public static String Close = "ApptEvent.Close";
        public static String Cancel = "ApptEvent.Cancel";
        public static String Exist = "ApptEvent.Exist";
        /// <summary>
        /// The value reads "ApptEvent.Repopen", which differs from the field name. Senders and
        /// handlers must both use this constant for the names to compare equal.
        /// </summary>
        public static String Reopen = "ApptEvent.Repopen";
        public static String FindByInvoice = "ApptEvent.FindByInvoice";

        //---
        public bool IgnoreConflict;
        public Boolean IncludeSecResource = false;
        public ApptItem Appt = null;
        public string ServiceId;
        public string CustName;
        public string CustTelEmail;

        public MedicalRecordDto MedicalRecord;
        public string MedicalRecordId;

        /// <summary>
        /// Id and Appt are set to null explicitly, which matches the default for reference fields.
        /// IgnoreConflict and LoadEvents default to false, and the nullable dates and Status stay
        /// null until the sender sets them.
        /// </summary>
        public String Id = null;
        public DateTime? StartDate;
        public DateTime? EndDate;
        public Common.ApptStatus? Status;
        public String ColumnId;
        public string CustId;
        public Boolean LoadEvents;
        public String LocationId;

        public string InvoiceId;

        public override EventResult FaultResult()
        {
            return new ApptEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new ApptEventResult(EventResult.Result);
        }

        /// <summary>
        /// Only the five lookup names are async. For example, new ApptEvent(ApptEvent.FindItems) is
        /// marked async, while an event named ApptEvent.Merge or ApptEvent.CheckIn stays
        /// synchronous.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                ApptEvent.FindItems,
                ApptEvent.FindItem,
                ApptEvent.FindItemsInProcess,
                ApptEvent.FindByInvoice,
                ApptEvent.FindHistoryItemsByCustId
            };
        }
    }
}
namespace AppEvent.Event
{
    /// <summary>
    /// Column requests: merging, reordering with MoveUp and MoveDown, and several lookups filtered
    /// by an appointment window, location, vendor, secondary id and a resource limit.
    /// </summary>
    [Serializable]
    public class ColumnEvent : BaseEvent
    {
        public ColumnEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
        public static String Merge = "ColumnEvent.Merge";
        public static String FindTitles = "ColumnEvent.FindTitles";
        public static String FindActive = "ColumnEvent.FindActive";
        public static String FindActiveAndAvail = "ColumnEvent.FindActiveAndAvail";
        public static String FindAll = "ColumnEvent.FindAll";
        public static String MoveUp = "ColumnEvent.MoveUp";
        public static String MoveDown = "ColumnEvent.MoveDown";
        public static String FindItems = "ColumnEvent.FindItems";
        public static String Find = "ColumnEvent.Find";

        //---
        public DateTime? ApptStart;
        public DateTime? ApptEnd;
        public String LocationId;
        public String VenderId;
        /// <summary>
        /// Starts at -1 rather than 0, so a limit the sender never set can be told apart from a
        /// limit of zero.
        /// </summary>
        public int MaxResources = -1;
        public string Id;
        public ResourceInfoDto Item;
        public string SecId;
        /// <summary>
        /// Backing field for TimeSpans. It is null until set, and the property hands back this same
        /// list, so changes made through the getter affect the event.
        /// </summary>
        List<TimeSpanInfoDto> _timeSpans;

        public override EventResult FaultResult()
        {
            return new ColumnEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new ColumnEventResult(EventResult.Result);
        }

        /// <summary>
        /// Every lookup name is async. Only Merge, MoveUp and MoveDown stay synchronous.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                ColumnEvent.FindTitles,
                ColumnEvent.FindActive,
                ColumnEvent.FindActiveAndAvail,
                ColumnEvent.FindAll,
                ColumnEvent.FindItems,
                ColumnEvent.Find
            };
        }

        public List<TimeSpanInfoDto> TimeSpans
        {
            get { return _timeSpans; }
            set { _timeSpans = value; }
        }
    }
}
namespace AppEvent.Event
{
    /// <summary>
    /// Account requests: lookups, open and close, creation, password change, role updates and
    /// permission queries. Several name constants are declared after getAsyncEvents uses them. This
    /// still works because all static initializers run before any instance is constructed, so the
    /// array never holds nulls.
    /// </summary>
    [Serializable]
    public class AccountEvent : BaseEvent
    {
        public AccountEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
        public static String GetAccountItems = "AccountEvent.GetAccountItems";
        public static String FindById = "AccountEvent.FindById";
        public static String Open = "AccountEvent.Open";
        public static String Close = "AccountEvent.Close";

        //---

        public string AccountId { get; set; }
        /// <summary>
        /// This property hides the inherited BaseEvent.Pass field rather than replacing it.
        /// setLogiInfo writes the base field, while code holding an AccountEvent reference reads
        /// this property, so the two values are kept separately.
        /// </summary>
        public string Pass { get; set; }
        
        public string AccountName { get; set; }
        public bool IsActive { get; set; }
        public string VenderIds;

        public string RefId;


        public override EventResult FaultResult()
        {
            return new AccountEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new AccountEventResult(EventResult.Result);
        }

        /// <summary>
        /// Create and ChangePass are async along with the three reads. GetAccountItems, Open, Close
        /// and UpdateRoles are not listed and stay synchronous.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                AccountEvent.FindById,
                AccountEvent.Create,
                AccountEvent.GetFullPermissions,
                AccountEvent.GetAllRoles,
                AccountEvent.ChangePass,
            };
        }

        public static string ChangePass = "AccountEvent.ChangePass";
        public static string Create = "AccountEvent.Create";


        public List<RoleCheckBoxItem> RoleList { get; set; }
        public static string UpdateRoles = "AccountEvent.UpdateRoles";

        public static string GetFullPermissions = "AccountEvent.GetFullPermissions";
        public static string GetAllRoles = "AccountEvent.GetAllRoles";
    }
}
namespace AppEvent.Event
{
    /// <summary>
    /// Billing queries filtered by date range, vendor or appointment. All four names are in the
    /// async list, so any BillingEvent built with one of them is marked async.
    /// </summary>
    [Serializable]
    public class BillingEvent : BaseEvent
    {
        public BillingEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
        public static String GetAllBilllingItem = "BillingEvent.GetAllBilllingItem";
        public static String GetBilledItem = "BillingEvent.GetBilledItem";
        public static String GetUnBilledItem = "BillingEvent.GetUnBilledItem";
        public static String GetBillingItemByApptId = "BillingEvent.GetBillingItemByApptId";

        //---

        public DateTime? StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public DateTime? EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        public string VenderId
        {
            get { return _venderId; }
            set { _venderId = value; }
        }

        public string ApptId
        {
            get { return _apptId; }
            set { _apptId = value; }
        }

        /// <summary>
        /// Returns a BillingEventResult, so a handler answering a billing query never mixes in
        /// another area's result type.
        /// </summary>
        public override EventResult FaultResult()
        {
            return new BillingEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new BillingEventResult(EventResult.Result);
        }

        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                BillingEvent.GetAllBilllingItem,
                BillingEvent.GetBilledItem,
                BillingEvent.GetUnBilledItem,
                BillingEvent.GetBillingItemByApptId
            };
        }

        /// <summary>
        /// Backing fields for the properties above. BinaryFormatter writes and restores these
        /// fields directly, not the properties.
        /// </summary>
        DateTime? _startDate;
        DateTime? _endDate;
        string _venderId;
        string _apptId;
    }
}
namespace AppEvent.Event
{
    /// <summary>
    /// A single request that returns columns and appointments together for one date range. Its only
    /// name is async.
    /// </summary>
    [Serializable]
    public class BulkDataEvent : BaseEvent
    {
        public BulkDataEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
        public static String ColumnsAndAppts = "BulkDataEvent.ColumnsAndAppts";

        public DateTime? StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public DateTime? EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        public override EventResult FaultResult()
        {
            return new BulkDataEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new BulkDataEventResult(EventResult.Result);
        }

        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                BulkDataEvent.ColumnsAndAppts,
            };
        }

        /// <summary>
        /// Both dates stay null until set. BinaryFormatter serializes these backing fields rather
        /// than the properties.
        /// </summary>
        DateTime? _startDate;
        DateTime? _endDate;
    }
}

namespace AppEvent.Event
{
    /// <summary>
    /// Carries only a name plus the inherited fields. GetInfo is its single operation and it is
    /// async.
    /// </summary>
    [Serializable]
    public class AppInfoEvent : BaseEvent
    {
         public AppInfoEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
        public static String GetInfo = "AppInfoEvent.GetInfo";

        public override EventResult FaultResult()
        {
            return new AppInfoEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new AppInfoEventResult(EventResult.Result);
        }

        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                AppInfoEvent.GetInfo,
            };
        }

    }
}
namespace AppEvent.Event
{
    /// <summary>
    /// Requests about prepaid in-store items, customer credit and in-store transactions. They are
    /// keyed by item, client, vendor, customer or transaction id.
    /// </summary>
    [Serializable]
    public class InStoreEvent : BaseEvent
    {
        public InStoreEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
        public static String GetInStoreItemById = "InStoreEvent.GetInStoreItemById";
        public static String DeleteInStoreItemById = "InStoreEvent.DeleteInStoreItemById";
        public static String FindAllInStoreItemsByClientId = "InStoreEvent.FindAllInStoreItemsByClientId";
        public static String FindConsumableInStoreItemsByClientId = "InStoreEvent.FindConsumableInStoreItemsByClientId";
        public static String AddBatchInStoreItems = "InStoreEvent.AddBatchInStoreItems";
        public static String UpdateInStoreItem = "InStoreEvent.UpdateInStoreItem";
        /// <summary>
        /// The value says GetCreditByClientId while the field is called GetCreditByCustId, so code
        /// must compare against this constant rather than a spelled-out name.
        /// </summary>
        public static String GetCreditByCustId = "InStoreEvent.GetCreditByClientId";
        public static String GetInStoreTransactionById = "InStoreEvent.GetInStoreTransactionById";

        //---
        public string ItemId;
        public string ClientId;
        public string VenderId;
        /// <summary>
        /// Items is a list and Item a single entry; both start null.
        /// </summary>
        public IList<PrePurchasedItemDto> Items;
        public PrePurchasedItemDto Item;
        public string CustId;
        public string TransactionId;

        public override EventResult FaultResult()
        {
            return new InStoreEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new InStoreEventResult(EventResult.Result);
        }

        /// <summary>
        /// AddBatchInStoreItems is async despite being a write. DeleteInStoreItemById,
        /// FindConsumableInStoreItemsByClientId and UpdateInStoreItem are not listed and stay
        /// synchronous.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                InStoreEvent.GetInStoreItemById,
                InStoreEvent.FindAllInStoreItemsByClientId,
                InStoreEvent.AddBatchInStoreItems,
                InStoreEvent.GetCreditByCustId,
                InStoreEvent.GetInStoreTransactionById,
            };
        }
    }
}
namespace AppEvent.Event
{
    /// <summary>
    /// Create, update, lookup and delete requests for ItemConvertorDto records, keyed by ItemId or
    /// Id.
    /// </summary>
    [Serializable]
    public class ItemConvertorEvent : BaseEvent
    {
        public ItemConvertorEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
        public static String CreateOrUpdate = "ItemConvertorEvent.CreateOrUpdate";
        public static String FindAll = "ItemConvertorEvent.FindAll";
        public static String FindAllItems = "ItemConvertorEvent.FindAllItems";
        public static String FindByItemId = "ItemConvertorEvent.FindByItemId";
        public static String DeleteById = "ItemConvertorEvent.DeleteById";

        //---
        public ItemConvertorDto Dto;
        public string ItemId;
        public string Id;

        public override EventResult FaultResult()
        {
            return new ItemConvertorEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new ItemConvertorEventResult(EventResult.Result);
        }

        /// <summary>
        /// The three Find names are async. CreateOrUpdate and DeleteById stay synchronous.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                ItemConvertorEvent.FindAll,
                ItemConvertorEvent.FindAllItems,
                ItemConvertorEvent.FindByItemId,
            };
        }
    }
}
namespace AppEvent.Event
{
    /// <summary>
    /// Loads or replaces the dynamic field list for the model named in ModelName.
    /// </summary>
    [Serializable]
    public class DyFieldEvent : BaseEvent
    {
        public DyFieldEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
        public static String LoadAllFields= "DyFieldEvent.LoadAllFields";
        public static String UpdateAllFields = "DyFieldEvent.UpdateAllFields";

        //---
        public string ModelName;
        public IList<DyFieldDto> DyFields;

        public override EventResult FaultResult()
        {
            return new DyFieldEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new DyFieldEventResult(EventResult.Result);
        }

        /// <summary>
        /// Only LoadAllFields is async. UpdateAllFields stays synchronous.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                DyFieldEvent.LoadAllFields,
            };
        }
    }
}
namespace AppEvent.Event
{
    /// <summary>
    /// Inventory transaction requests. The event carries one InventoryTransactionDto in dto and an
    /// item id in itemId.
    /// </summary>
    [Serializable]
    public class InventoryEvent : BaseEvent
    {
       public InventoryEvent(String eventName) : base(eventName)
        {
        }

        //define all event names
       public static String CreateOrUpdateTransaction = "InventoryEvent.CreateOrUpdateTransaction";
       public static String CreateTransaction = "InventoryEvent.CreateTransaction";
       public static String UpdateTransaction = "InventoryEvent.UpdateTransaction";
       public static String FindTransactionById = "InventoryEvent.FindTransactionById";
       public static String VoidTransaction = "InventoryEvent.VoidTransaction";
       public static String MergeInTransaction = "InventoryEvent.MergeInTransaction";
       public static String FindAllTransaction = "InventoryEvent.FindAllTransaction";
       public static String FindProvidersAndWarehouses = "InventoryEvent.FindProvidersAndWarehouses";

       public override EventResult FaultResult()
       {
           return new InventoryEventResult(EventResult.Fault);
       }

       public override EventResult SuccessResult()
       {
           return new InventoryEventResult(EventResult.Result);
       }

       /// <summary>
       /// Only the two transaction lookups are async. Every create, update, void, merge and
       /// FindProvidersAndWarehouses request stays synchronous.
       /// </summary>
       public override string[] getAsyncEvents()
       {
           return new String[] 
            {
               InventoryEvent.FindTransactionById,
               InventoryEvent.FindAllTransaction,

            };
       }

       public InventoryTransactionDto dto;
       public string itemId;

    }
}
namespace AppEvent.Event
{
    /// <summary>
    /// Requests about MyEvent definitions and entries: loading and replacing the definition list,
    /// merging one event, and deleting, finding, date-range searching and parsing events.
    /// </summary>
    [Serializable]
    public class MyEventEvent : BaseEvent
    {
        public MyEventEvent(String eventName)
            : base(eventName)
        {
        }

        //define all event names
        public static String LoadAllDefs = "MyEventEvent.LoadAllDefs";
        public static String UpdateAllDefs = "MyEventEvent.UpdateAllDefs";
        public static String MergeEvent = "MyEventEvent.MergeEvent";
        public static String DeleteEventById = "MyEventEvent.DeleteEventById";
        public static String FindEventById = "MyEventEvent.FindEventById";
        public static String FindAll = "MyEventEvent.FindAll";
        public static String FindEventsByDate = "MyEventEvent.FindEventsByDate";
        public static String ParseEvnt = "MyEventEvent.ParseEvnt";

        //---
        public List<MyEventDef> Defs;
        public MyEvent Evnt;
        /// <summary>
        /// VernderId, EventId and EvntId are three separate fields. Setting one never fills
        /// another.
        /// </summary>
        public String VernderId;
        public String EventId;
        /// <summary>
        /// These dates are non-nullable, so an unset value is DateTime.MinValue rather than null,
        /// unlike the nullable dates in ApptEvent.
        /// </summary>
        public DateTime StartDate;
        public DateTime EndDate;
        public string EvntId;

        public override EventResult FaultResult()
        {
            return new MyEventEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new MyEventEventResult(EventResult.Result);
        }

        /// <summary>
        /// FindEventsByDate, MergeEvent, DeleteEventById and UpdateAllDefs are not listed and stay
        /// synchronous.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                MyEventEvent.LoadAllDefs,
                MyEventEvent.FindEventById,
                MyEventEvent.FindAll,
                MyEventEvent.ParseEvnt,
            };
        }
    }
}
namespace AppEvent.Event
{
     /// <summary>
     /// Product category tree requests: fetching, adding, updating, moving, locking and removing
     /// categories, and moving products from one category to another.
     /// </summary>
     [Serializable]
    public class ProdCatEvent : BaseEvent
    {
         public ProdCatEvent(String eventName)
             : base(eventName)
        {
        }

        //define all event names
        public static String GetCatById = "ProdCatEvent.GetCatById";
        public static String GetServiceRootCat = "ProdCatEvent.GetServiceRootCat";
        public static String GetProdRootCat = "ProdCatEvent.GetProdRootCat";
        public static String RemoveCatById = "ProdCatEvent.RemoveCatById";
        public static String LockCatById = "ProdCatEvent.LockCatById";
        public static String UnLockCatById = "ProdCatEvent.UnLockCatById";
        public static String MoveCatById = "ProdCatEvent.MoveCatById";        
        public static String MoveProdsToCat = "ProdCatEvent.MoveProdsToCat";        
        public static String UpdateCat = "ProdCatEvent.UpdateCat";
        public static String AddCat = "ProdCatEvent.AddCat";
        public static String GetAllCats = "ProdCatEvent.GetAllCats";
        public static String GetChildCats = "ProdCatEvent.GetChildCats";
        
        //---
        public string CatId;
        public string DestCatId;
        public string SourceCatId;
        /// <summary>
        /// ProdIds is a single string, not a list; its format is not defined here.
        /// </summary>
        public string ProdIds;
        
        public string Name;
        public string Code;
        public string ParentId;

        public override EventResult FaultResult()
        {
            return new ProdCatEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new ProdCatEventResult(EventResult.Result);
        }

        /// <summary>
        /// Only GetCatById is async. The other eleven names, including the lookups GetAllCats and
        /// GetChildCats, stay synchronous.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                ProdCatEvent.GetCatById,
            };
        }
    }
}
namespace AppEvent.Event
{
    /// <summary>
    /// Report requests for a date range and a vendor. Both report names are async.
    /// </summary>
    [Serializable]
     public class ReportEvent : BaseEvent
    {
         public ReportEvent(String eventName)
             : base(eventName)
        {
        }
        //define all event names
        public static String ARReport = "ReportEvent.ARReport";
        public static String CustReferral = "ReportEvent.CustReferral";

        public override EventResult FaultResult()
        {
            return new ReportEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new ReportEventResult(EventResult.Result);
        }

        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                ReportEvent.ARReport,
                ReportEvent.CustReferral
            };
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        public string VenderId
        {
            get { return _venderId; }
            set { _venderId = value; }
        }

        /// <summary>
        /// Non-nullable, so a date the sender leaves unset is DateTime.MinValue, not null.
        /// </summary>
        DateTime _startDate;
        DateTime _endDate;
        string _venderId;
    }
}
namespace AppEvent.Event
{
    /// <summary>
    /// Product requests: merging one MyProductDto, lookups by active state, id or category, and
    /// deletion by ProductId.
    /// </summary>
    [Serializable]
    public class ProductEvent : BaseEvent
    {
        public ProductEvent(String eventName)
            : base(eventName)
        {
        }

        //define all event names
        public static String Merge = "ProductEvent.Merge";
        public static String FindActive = "ProductEvent.FindActive";
        public static String FindInactive = "ProductEvent.FindInactive";
        public static String FindAll = "ProductEvent.FindAll";
        public static String FindProdAndService = "ProductEvent.FindProdAndService";
        public static String FindById = "ProductEvent.FindById";
        public static String DeleteById = "ProductEvent.DeleteById";
        public static String FindByCatId = "ProductEvent.FindByCatId";

        //---
        public MyProductDto product;
        public string ProductId;
        public string CatId;

        public override EventResult FaultResult()
        {
            return new ProductEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new ProductEventResult(EventResult.Result);
        }

        /// <summary>
        /// Merge, DeleteById and FindByCatId are not listed, so FindByCatId runs synchronously even
        /// though it is a lookup.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                ProductEvent.FindActive,
                ProductEvent.FindInactive,
                ProductEvent.FindAll,
                ProductEvent.FindProdAndService,
                ProductEvent.FindById,
            };
        }
    }
}
namespace AppEvent.Event
{
    /// <summary>
    /// System log lookups, either by reference id or for all entries. Both names are async.
    /// </summary>
    [Serializable]
     public class SysLogEvent : BaseEvent
    {
        public SysLogEvent(String eventName)
             : base(eventName)
         {
         }
         //define all event names
         public static String GetByRefId = "SysLogEvent.GetByRefId";
         public static String GetAll = "SysLogEvent.GetAll";

         public override EventResult FaultResult()
         {
             return new SysLogEventResult(EventResult.Fault);
         }

         public override EventResult SuccessResult()
         {
             return new SysLogEventResult(EventResult.Result);
         }

         public override string[] getAsyncEvents()
         {
             return new String[] 
            {
                SysLogEvent.GetByRefId,
                SysLogEvent.GetAll,
            };
         }

         public string RefId
         {
             get { return _refId; }
             set { _refId = value; }
         }

         string _refId;
    }
}

namespace AppEvent.Event
{
    /// <summary>
    /// Message events aimed at a destination, including entity-change notices that carry the
    /// changed appointments or event.
    /// </summary>
    [Serializable]
    public class MsgEvent : BaseEvent
    {
        public MsgEvent(String eventName)
            : base(eventName)
        {
            // This is set after the base constructor returns, so every MsgEvent reports false from
            // expectResult whatever its name. The async flag chosen by the base constructor is
            // left as it was.
            _expectREsult = false; //message, not result
        }

        //define all event names
        public static String LoadAllByAccountId = "MsgEvent.LoadAllByAccountId";
        public static String DeleteMsgById = "MsgEvent.DeleteMsgById";
        public static String ApptEntityChange = "MsgEvent.ApptEntityChange";
        public static String EvntEntityChange = "MsgEvent.EvntEntityChange";

        //---
        public MsgDest Dest = MsgDest.NONE;
        public string DestStr;
        public string AccountId;
        public string MsgId;
        public ApptItem[] Appts;
        public MyEvent Evnt;

        public override EventResult FaultResult()
        {
            return new MsgEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new MsgEventResult(EventResult.Result);
        }

        /// <summary>
        /// DeleteMsgById is the only name that stays synchronous.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                MsgEvent.LoadAllByAccountId,
                MsgEvent.ApptEntityChange,
                MsgEvent.EvntEntityChange,
            };
        }
    }
}

namespace AppEvent.Event
{
    /// <summary>
    /// Notification requests for a new or a cancelled appointment, aimed at the id in DestId. Both
    /// names are async.
    /// </summary>
    [Serializable]
    public class NotifyEvent : BaseEvent
    {
        public NotifyEvent(String eventName)
            : base(eventName)
        {
        }

        public static String ApptNew = "NotifyEvent.ApptNew";
        public static String ApptCancel = "NotifyEvent.ApptCancel";

        //---
        public string ApptId
        {
            get { return _apptId; }
            set { _apptId = value; }
        }

        /// <summary>
        /// Defaults to Common.NotifyType.ALL when the sender does not set it.
        /// </summary>
        public Common.NotifyType NotifyType = Common.NotifyType.ALL;
        public string DestId
        {
            get { return _destId; }
            set { _destId = value; }
        }

        public override EventResult FaultResult()
        {
            return new NotifyEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new NotifyEventResult(EventResult.Result);
        }

        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                NotifyEvent.ApptNew,
                NotifyEvent.ApptCancel,
            };
        }

        string _apptId;
        string _destId;
    }   
}

namespace AppEvent.Event
{
    /// <summary>
    /// Tax item requests: list all of them, delete one by ItemId, or merge one TaxItemDto.
    /// </summary>
    [Serializable]
    public class TaxItemEvent : BaseEvent
    {
        public TaxItemEvent(String eventName)
            : base(eventName)
        {
        }

        //define all event names
        public static String GetAll = "TaxItemEvent.GetAll";
        public static String DeleteById = "TaxItemEvent.DeleteById";
        public static String Merge = "TaxItemEvent.Merge";

        public string ItemId;
        public TaxItemDto TaxItem;

        public override EventResult FaultResult()
        {
            return new TaxItemEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new TaxItemEventResult(EventResult.Result);
        }

        /// <summary>
        /// Only GetAll is async. DeleteById and Merge stay synchronous.
        /// </summary>
        public override string[] getAsyncEvents()
        {
            return new String[] 
            {
                TaxItemEvent.GetAll,
            };
        }
    }
}

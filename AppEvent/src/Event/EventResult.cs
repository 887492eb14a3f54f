/*
 * Defines the base result type that the events' SuccessResult and FaultResult overrides create,
 * plus several typed results derived from it. An EventResult fixes its name in the constructor and
 * otherwise carries a message, an untyped Data payload and an AccessDenied flag. Success is not
 * stored but derived from the name, so a result built with Result reports success and one built
 * with Fault does not. Each subclass only forwards its name to the base and adds typed slots,
 * mostly get/set properties, for the data one area returns.
 */
using AppEvent.Event;
using Common;
using Dto;
using System;
using System.Collections.Generic;

namespace AppEvent.Event {
    [Serializable]
    public class EventResult : System.EventArgs {

        /// <summary>
        /// These two names are the only ones the event overrides pass in, and Success compares
        /// against Result alone.
        /// </summary>
        public static String Result = "ResultEvent.Result";
        public static String Fault = "ResultEvent.Fault";


        public String Msg;

        /// <summary>
        /// Assigned only in the constructor and private with no setter, so a result cannot switch
        /// between success and fault after it is created.
        /// </summary>
        string _name;

        /// <summary>
        /// Untyped payload, so whoever reads it must cast it to the type the producer stored.
        /// </summary>
        object _data;
        public object Data {
            get {
                return _data;
            }
            set {
                _data = value;
            }
        }

        /// <summary>
        /// Recomputed on each read by an ordinal comparison of the name with Result. For example,
        /// new AppBaseEventResult(EventResult.Fault).Success is false, and a null name also gives
        /// false.
        /// </summary>
        public Boolean Success {
            get {
                return Result.Equals(getName());
            }
        }

        public String getName() {
            return _name;
        }

        /// <summary>
        /// A separate flag defaulting to false, so whether access was denied is not tied to the
        /// Success name.
        /// </summary>
        public Boolean AccessDenied = false;

        /// <summary>
        /// Accepts any string, including null; only the exact Result value makes Success true.
        /// </summary>
        public EventResult(String eventName) {
            _name = eventName;
        }
    }
}

namespace AppEvent.Result { 


    [Serializable]
    public class AppCfgEventResult : AppEvent.Event.EventResult {

        /// <summary>
        /// Cfg, OtherCfg and NotifyCfg are public fields, while the other members of this class are
        /// properties.
        /// </summary>
        public AppCfgDto Cfg;
        public OtherCfg OtherCfg;
        public NotifyCfg NotifyCfg;

        string license;

        public string License
        {
            get { return license; }
            set { license = value; }
        }

        public AppCfgEventResult(String eventName) : base(eventName) { }

        public VenderCfgDto VenderCfg { get; set; }

        public string SettingValue { get; set; }

        public IList<VenderCfgDto> VenderCfgs { get; set; }
    
    }


    [Serializable]
    public class AppBaseEventResult : AppEvent.Event.EventResult {
        public AppBaseEventResult(String eventName) : base(eventName) { }
    }


    /// <summary>
    /// Carries appointment data in several shapes, a single item, an array, untyped event
    /// dictionaries, history entries and a medical record, plus two flags.
    /// </summary>
    [Serializable]
    public class ApptEventResult : AppEvent.Event.EventResult {

        ApptItem item;
        ApptItem[] items;

        string saleRecordId;

        Boolean exist;

        public ApptItem Item {
            get { return item; }
            set { item = value; }
        }

        public ApptItem[] Items {
            get { return items; }
            set { items = value; }
        }





        public String SaleRecordId
        {
            get { return saleRecordId; }
            set { saleRecordId = value; }
        }


        public Boolean Exist {
            get { return exist; }
            set { exist = value; }
        }

        public ApptEventResult(String eventName) : base(eventName) { }


        /// <summary>
        /// Each dictionary maps string keys to untyped values, so consumers must know the keys and
        /// cast each value.
        /// </summary>
        public List<Dictionary<String, Object>> Evnts { get; set; }

        public IList<ApptHistoryItem> HistoryItems { get; set; }

        public ApptHistoryItem HistoryItem { get; set; }


        public MedicalRecordDto MedicalRecord { get; set; }

        /// <summary>
        /// An auto-property that defaults to false, so it reads as no conflict unless a producer
        /// sets it.
        /// </summary>
        public Boolean FoundApptConflict { get; set; }

    }





    /// <summary>
    /// Holds resource data: a primary and a secondary ResourceInfoDto plus lists of services,
    /// titles, resource DTOs and items, all null until set.
    /// </summary>
    [Serializable]
    public class ColumnEventResult : AppEvent.Event.EventResult {

        IList<ServiceDto> services;
        ResourceInfoDto dto;
        ResourceInfoDto secDto;
        IList<string> titles;
        IList<ResourceInfoDto> dtos;
        IList<ResourceItem> items;



        public ColumnEventResult(String eventName) : base(eventName) { }

        public IList<ServiceDto> Services {
            get { return services; }
            set { services = value; }
        }

        public ResourceInfoDto Dto {
            get { return dto; }
            set { dto = value; }
        }

        public ResourceInfoDto SecDto {
            get { return secDto; }
            set { secDto = value; }
        }

        public IList<string> Titles {
            get { return titles; }
            set { titles = value; }
        }

        public IList<ResourceInfoDto> Dtos {
            get { return dtos; }
            set { dtos = value; }
        } 

        public IList<ResourceItem> Items {
            get { return items; }
            set { items = value; }
        }
    
    }





    /// <summary>
    /// Public fields and field-backed properties are mixed here; every member starts null until a
    /// producer fills it.
    /// </summary>
    [Serializable]
    public class AccountEventResult : AppEvent.Event.EventResult {

        public AccountDto Account;
        public IList<AccountItem> AccountItems;
        public IList<PermissionItem> PermissionList;

        IList<AppRoleDto> roleList;

        string accountId;

        public AccountEventResult(String eventName) : base(eventName) { }

        public IList<AppRoleDto> RoleList {
            get { return roleList; }
            set { roleList = value; }
        }

        public String AccountId {
            get { return accountId; }
            set { accountId = value; }
        }

    }


    /// <summary>
    /// Carries billing data either as a single BillingItem or as a list; both start null.
    /// </summary>
    [Serializable]
    public class BillingEventResult : AppEvent.Event.EventResult {

        IList<BillingItem> items;
        BillingItem item;

        public BillingEventResult(String eventName) : base(eventName) { }

        public IList<BillingItem> Items {
            get { return items; }
            set { items = value; }
        }

        public BillingItem Item {
            get { return item; }
            set { item = value; }
        }
    }

}

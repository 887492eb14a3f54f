/*
 * Defines the serializable result types, one per event area, each deriving from EventResult and
 * built with an event name that every constructor here passes unchanged to the base. The classes
 * hold no logic: every property reads and writes its backing field directly, so a getter returns
 * the same list, array or object that was set, and later changes made through that reference stay
 * visible in the result. Members that the producing event does not fill keep their defaults: null
 * for references, 0 for numbers and false for Exist. Nothing here checks that any member is set,
 * so a consumer must know which members its event fills.
 */
#region

using System;
using System.Collections.Generic;
using AppEvent.Event;
using Dto;
using Dto.ie;

#endregion

namespace AppEvent.Result
{
    #region BulkDataEventResult

    /// <summary>
    /// Can carry the same kind of data in several shapes at once: a single Item, the Items array,
    /// the separate Appts array and Evnts rows. A reader must use the member its event filled,
    /// because the rest stay null.
    /// </summary>
    [Serializable]
    public class BulkDataEventResult : EventResult
    {
        private string id_;

        /// <summary>
        ///     id of saved item
        /// </summary>
        public string Id
        {
            get { return id_; }
            set { id_ = value; }
        }

        private ApptItem item;

        public ApptItem Item
        {
            get { return item; }
            set { item = value; }
        }

        private ApptItem[] items;

        public ApptItem[] Items
        {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        ///     The sale record id for the saved event
        /// </summary>
        private string saleRecodId;

        /// <summary>
        /// The value lives in the field saleRecodId. Under runtime serialization, fields rather
        /// than properties are written, so renaming that field changes the serialized member name
        /// even though SaleRecordId stays the same.
        /// </summary>
        public string SaleRecordId
        {
            get { return saleRecodId; }
            set { saleRecodId = value; }
        }

        /// <summary>
        ///     if new item exist already
        /// </summary>
        private bool exist;

        /// <summary>
        ///     if new item exist already
        /// </summary>
        public bool Exist
        {
            // A bool defaults to false, so a result whose producer never sets Exist reads as "not
            // existing".
            get { return exist; }
            set { exist = value; }
        }

        /// <summary>
        /// Declaring this constructor removes the implicit parameterless one, so every instance of
        /// this class needs an event name.
        /// </summary>
        public BulkDataEventResult(string eventName) : base(eventName)
        {
        }

        /// <summary>
        ///     4 FE, the list of event fields and values in a dictionary
        /// </summary>
        private List<Dictionary<string, object>> _events;

        /// <summary>
        /// Each dictionary is one row keyed by field name. Values are typed as object, so readers
        /// must cast them, and every stored value must itself be serializable for the result to
        /// serialize.
        /// </summary>
        public List<Dictionary<string, object>> Evnts
        {
            get { return _events; }
            set { _events = value; }
        }

        /// <summary>
        ///     4 FE, array event results
        /// </summary>
        private ApptItem[] _appts;

        public ApptItem[] Appts
        {
            get { return _appts; }
            set { _appts = value; }
        }

        /// <summary>
        ///     4 FE,columns Index and Names
        /// </summary>
        private IList<ResourceInfoDto> _colums;

        /// <summary>
        /// Typed as IList, so the runtime type of the assigned list is what gets stored and
        /// serialized, and that type must be serializable.
        /// </summary>
        public IList<ResourceInfoDto> Columns
        {
            get { return _colums; }
            set { _colums = value; }
        }

        /// <summary>
        ///     ApptBook Time slot titles
        /// </summary>
        private IList<string> _titles;

        /// <summary>
        /// Held independently of Columns and Appts; nothing here keeps their counts or order in
        /// step.
        /// </summary>
        public IList<string> Titles
        {
            get { return _titles; }
            set { _titles = value; }
        }
    }

    #endregion

    #region AppInfoEventResult

    /// <summary>
    /// Uses public fields rather than properties. The counts start at 0 and the decimal values at
    /// 0m until the producer assigns them.
    /// </summary>
    [Serializable]
    public class AppInfoEventResult : EventResult
    {
        public int TotalAppts;
        public int TotalCuts;
        /// <summary>
        /// Decimal keeps money amounts exact in base ten: 0.1m + 0.2m is exactly 0.3m, while the
        /// same sum in double is not exactly 0.3.
        /// </summary>
        public decimal ApptValue;
        public decimal SoldValue;

        public AppInfoEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region

    /// <summary>
    /// Bundles independent pieces for in-store operations: prepurchased items as a list, as a
    /// single item and as view rows, plus customer credit, a transaction item and dto, the customer
    /// and the vender config. Any of these may be null.
    /// </summary>
    [Serializable]
    public class InStoreEventResult : EventResult
    {
        private IList<PrePurchasedItemDto> items;

        public IList<PrePurchasedItemDto> Items
        {
            get { return items; }
            set { items = value; }
        }

        private PrePurchasedItemDto item;

        public PrePurchasedItemDto Item
        {
            get { return item; }
            set { item = value; }
        }

        private IList<PrePurchasedItemViewItem> viewItems;

        public IList<PrePurchasedItemViewItem> ViewItems
        {
            get { return viewItems; }
            set { viewItems = value; }
        }

        /// <summary>
        /// A value type, so it can never be null. A result that never sets CustCredit reports 0,
        /// which reads the same as a real zero credit.
        /// </summary>
        private decimal custCredit;

        public decimal CustCredit
        {
            get { return custCredit; }
            set { custCredit = value; }
        }

        private InStoreTransactionItem _trans_item;

        public InStoreTransactionItem TransactionItem
        {
            get { return _trans_item; }
            set { _trans_item = value; }
        }

        private InStoreTransactionDto _trans_dto;

        public InStoreTransactionDto TransactionDto
        {
            get { return _trans_dto; }
            set { _trans_dto = value; }
        }

        private ClientDto _cust;

        public ClientDto Cust
        {
            get { return _cust; }
            set { _cust = value; }
        }

        private VenderCfgDto vender;

        public VenderCfgDto Vender
        {
            get { return vender; }
            set { vender = value; }
        }

        public InStoreEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region

    /// <summary>
    /// The only payload is Dtos, which is stored in the field _items.
    /// </summary>
    [Serializable]
    public class ItemConvertorEventResult : EventResult
    {
        public ItemConvertorEventResult(string eventName)
            : base(eventName)
        {
        }

        private IList<ItemConvertorDto> _items;

        public IList<ItemConvertorDto> Dtos
        {
            get { return _items; }
            set { _items = value; }
        }
    }

    #endregion

    #region DyFieldEventResult

    /// <summary>
    /// DyFields is a public field, so it is serialized directly and is null until assigned.
    /// </summary>
    [Serializable]
    public class DyFieldEventResult : EventResult
    {
        public IList<DyFieldDto> DyFields;

        public DyFieldEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region

    /// <summary>
    /// The list property is named items in lower case and is backed by _items_. Code that touches
    /// it must use that exact casing.
    /// </summary>
    [Serializable]
    public class InventoryEventResult : EventResult
    {
        private InventoryTransactionDto dto;

        public InventoryTransactionDto Dto
        {
            get { return dto; }
            set { dto = value; }
        }

        private IList<InventoryTransactionListItem> _items_;

        public IList<InventoryTransactionListItem> items
        {
            get { return _items_; }
            set { _items_ = value; }
        }

        private List<string> _prvds;

        /// <summary>
        /// Providers and Warehouses are concrete List&lt;string&gt; values, unlike the IList
        /// members elsewhere, so the assigned object must be a List&lt;string&gt;.
        /// </summary>
        public List<string> Providers
        {
            get { return _prvds; }
            set { _prvds = value; }
        }

        private List<string> _whs;

        public List<string> Warehouses
        {
            get { return _whs; }
            set { _whs = value; }
        }

        public InventoryEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region

    /// <summary>
    /// Defs is a public field, while Item, Items and Evnts are properties over private fields. All
    /// four are independent and may be null.
    /// </summary>
    [Serializable]
    public class MyEventEventResult : EventResult
    {
        public IList<MyEventDef> Defs;

        private MyEvent _item;

        public MyEvent Item
        {
            get { return _item; }
            set { _item = value; }
        }

        private IList<MyEvent> _items;

        public IList<MyEvent> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        /// <summary>
        ///     4 FE, the list of event fields and values in a dictionary
        /// </summary>
        private IList<Dictionary<string, object>> _events;

        /// <summary>
        /// Has the same row-per-dictionary shape as BulkDataEventResult.Evnts, but is typed as
        /// IList instead of List. Code shared between the two can rely only on IList members.
        /// </summary>
        public IList<Dictionary<string, object>> Evnts
        {
            get { return _events; }
            set { _events = value; }
        }

        public MyEventEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    /// <summary>
    /// Three public fields: a single category, a category list and CatId. None of them is derived
    /// from another.
    /// </summary>
    [Serializable]
    public class ProdCatEventResult : EventResult
    {
        public CatItemDto ProdCat;
        public IList<CatItemDto> ProdCats;
        public string CatId;

        public ProdCatEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    /// <summary>
    /// Holds report sums keyed by text and a list of referral items. Each member is filled
    /// independently.
    /// </summary>
    [Serializable]
    public class ReportEventResult : EventResult
    {
        /// <summary>
        /// A Dictionary&lt;string, decimal&gt; built with the default comparer matches keys
        /// case-sensitively, so a reader must use the exact key text the producer used.
        /// </summary>
        private Dictionary<string, decimal> ARReportAItems_;

        public Dictionary<string, decimal> ARReportAItems
        {
            get { return ARReportAItems_; }
            set { ARReportAItems_ = value; }
        }

        private Dictionary<string, decimal> PaySums_;

        public Dictionary<string, decimal> PaySums
        {
            get { return PaySums_; }
            set { PaySums_ = value; }
        }

        /// <summary>
        /// The item list is kept separate from the two dictionaries; nothing here links its entries
        /// to their keys.
        /// </summary>
        private IList<KVIntReportItem> custReferralItems_;

        public IList<KVIntReportItem> CustReferralItems
        {
            get { return custReferralItems_; }
            set { custReferralItems_ = value; }
        }

        public ReportEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #region

    /// <summary>
    /// Holds a product list, a single product and a service list, each stored and returned as is.
    /// </summary>
    [Serializable]
    public class ProductEventResult : EventResult
    {
        private IList<MyProductDto> _products;

        public IList<MyProductDto> Products
        {
            get { return _products; }
            set { _products = value; }
        }

        private MyProductDto _product;

        public MyProductDto Product
        {
            get { return _product; }
            set { _product = value; }
        }

        /// <summary>
        /// The field _service holds a list even though its name is singular; it backs Services.
        /// </summary>
        private IList<ServiceDto> _service;

        public IList<ServiceDto> Services
        {
            get { return _service; }
            set { _service = value; }
        }

        public ProductEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region SysLogEventResult

    /// <summary>
    /// Logs is an array, so its length is fixed once it has been assigned.
    /// </summary>
    [Serializable]
    public class SysLogEventResult : EventResult
    {
        private SysLog[] _logs;

        public SysLog[] Logs
        {
            get { return _logs; }
            set { _logs = value; }
        }

        public SysLogEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region MsgEventResult

    /// <summary>
    /// Msgs is a public List&lt;AppMessage&gt; field and is null until assigned.
    /// </summary>
    [Serializable]
    public class MsgEventResult : EventResult
    {
        public List<AppMessage> Msgs;

        public MsgEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region NotifyEventResult

    /// <summary>
    /// Adds no members, so it carries only what EventResult holds together with the event name
    /// passed to the constructor.
    /// </summary>
    [Serializable]
    public class NotifyEventResult : EventResult
    {
        public NotifyEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region TaxItemEventResult

    /// <summary>
    /// The single payload is TaxItems, backed by _items.
    /// </summary>
    [Serializable]
    public class TaxItemEventResult : EventResult
    {
        private IList<TaxItemDto> _items;

        public IList<TaxItemDto> TaxItems
        {
            get { return _items; }
            set { _items = value; }
        }

        public TaxItemEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region

    /// <summary>
    /// Permissions and Roles are separate lists; nothing here maps a role to its permissions.
    /// </summary>
    [Serializable]
    public class RoleEventResult : EventResult
    {
        private IList<PermissionItem> _pPermissions;

        public IList<PermissionItem> Permissions
        {
            get { return _pPermissions; }
            set { _pPermissions = value; }
        }

        private IList<AppRoleDto> _pAppRoles;

        public IList<AppRoleDto> Roles
        {
            get { return _pAppRoles; }
            set { _pAppRoles = value; }
        }

        public RoleEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region SaleEventResult

    /// <summary>
    /// Offers sale data in four shapes: item rows, an export array, a single record and a record
    /// list. The producer fills whichever ones its event needs.
    /// </summary>
    [Serializable]
    public class SaleEventResult : EventResult
    {
        private IList<SaleRecordItem> _saleItems;

        public IList<SaleRecordItem> SaleItems
        {
            get { return _saleItems; }
            set { _saleItems = value; }
        }

        /// <summary>
        /// An array of SaleRecordExport, kept apart from the SaleRecordDto members.
        /// </summary>
        private SaleRecordExport[] records;

        public SaleRecordExport[] Records
        {
            get { return records; }
            set { records = value; }
        }

        private SaleRecordDto _saleRecord;

        public SaleRecordDto SaleRecord
        {
            get { return _saleRecord; }
            set { _saleRecord = value; }
        }

        private IList<SaleRecordDto> _saleRecords;

        public IList<SaleRecordDto> SaleRecords
        {
            get { return _saleRecords; }
            set { _saleRecords = value; }
        }

        public SaleEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region FileEventResult

    [Serializable]
    public class FileEventResult : EventResult
    {
        private MyFileDto _file;

        /// <summary>
        ///     The file meta info, body part is serialized to have a different message type
        /// </summary>
        public MyFileDto FileDto
        {
            get { return _file; }
            set { _file = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, so writing into it changes this result's
        /// body.
        /// </summary>
        private byte[] _body;

        /// <summary>
        ///     Serialized and send as different message type
        /// </summary>
        public byte[] BodyData
        {
            get { return _body; }
            set { _body = value; }
        }

        private IList<MyFileDto> _files;

        public FileEventResult(string eventName)
            : base(eventName)
        {
        }

        /// <summary>
        ///     Serialized and sent as different message type
        /// </summary>
        public IList<MyFileDto> Files
        {
            get { return _files; }
            set { _files = value; }
        }
    }

    #endregion

    #region

    /// <summary>
    /// Groups payment data: an id, payment and item lists, a single payment, a sum, payment methods
    /// and an in-store transaction.
    /// </summary>
    [Serializable]
    public class PaymentEventResult : EventResult
    {
        private string _id;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private IList<PaymentDto> _dtos;

        private IList<PaymentItem> _items;

        private PaymentDto _dto;

        /// <summary>
        /// A decimal value type that defaults to 0. Nothing here computes it from Payments or
        /// PaymentItems.
        /// </summary>
        private decimal _sum;

        private IList<PaymentMethodDto> _methods;

        public PaymentEventResult(string eventName)
            : base(eventName)
        {
        }

        public IList<PaymentDto> Payments
        {
            get { return _dtos; }
            set { _dtos = value; }
        }

        public IList<PaymentItem> PaymentItems
        {
            get { return _items; }
            set { _items = value; }
        }

        /// <summary>
        ///     for payment query results
        /// </summary>
        public PaymentDto Payment
        {
            get { return _dto; }
            set { _dto = value; }
        }

        public decimal PaymentSum
        {
            get { return _sum; }
            set { _sum = value; }
        }

        public IList<PaymentMethodDto> PaymentMethods
        {
            get { return _methods; }
            set { _methods = value; }
        }

        /// <summary>
        /// Uses the same InStoreTransactionDto type as InStoreEventResult.TransactionDto. The two
        /// are separate fields.
        /// </summary>
        private InStoreTransactionDto _instore_trans;

        public InStoreTransactionDto InStoreTransaction
        {
            get { return _instore_trans; }
            set { _instore_trans = value; }
        }
    }

    #endregion

    #region InvoiceEventResult

    /// <summary>
    /// Carries an invoice together with its items, payments, totals, bill-to customer and logo file
    /// metadata and body.
    /// </summary>
    [Serializable]
    public class InvoiceEventResult : EventResult
    {
        private string _id;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private ComplexInvoice _invoice;

        public ComplexInvoice Invoice
        {
            get { return _invoice; }
            set { _invoice = value; }
        }


        public InvoiceEventResult(string eventName)
            : base(eventName)
        {
        }


        private IList<InvoiceItem> items;

        public IList<InvoiceItem> InvoiceItems
        {
            get { return items; }
            set { items = value; }
        }

        private InvoiceItem _itemDto;

        public InvoiceItem InvoiceItem
        {
            get { return _itemDto; }
            set { _itemDto = value; }
        }

        private InvoiceDto _dto;

        public InvoiceDto InvoiceDto
        {
            get { return _dto; }
            set { _dto = value; }
        }

        private List<PaymentDto> _payments;

        public List<PaymentDto> Payments
        {
            get { return _payments; }
            set { _payments = value; }
        }

        /// <summary>
        /// InvoiceTotal and Paid are stored separately, and nothing here derives one from the other
        /// or from InvoiceItems. For a total of 100m with 40m Paid, the 60m difference is left for
        /// the reader to compute.
        /// </summary>
        private decimal _total;

        public decimal InvoiceTotal
        {
            get { return _total; }
            set { _total = value; }
        }

        private decimal _payed;

        public decimal Paid
        {
            get { return _payed; }
            set { _payed = value; }
        }

        private ClientDto _billTo;

        public ClientDto BillTo
        {
            get { return _billTo; }
            set { _billTo = value; }
        }


        private MyFileDto _logo_file;

        public MyFileDto LogoFile
        {
            get { return _logo_file; }
            set { _logo_file = value; }
        }

        /// <summary>
        /// Raw logo bytes, kept alongside the LogoFile metadata. The getter returns the same array
        /// that was set.
        /// </summary>
        private byte[] _logo_file_body;

        public byte[] LogoFileBody
        {
            get { return _logo_file_body; }
            set { _logo_file_body = value; }
        }
    }

    #endregion

    #region

    /// <summary>
    /// Holds a service list and a single service, with the same list type as
    /// ProductEventResult.Services.
    /// </summary>
    [Serializable]
    public class MyServEventResult : EventResult
    {
        private IList<ServiceDto> _services;

        public IList<ServiceDto> Services
        {
            get { return _services; }
            set { _services = value; }
        }

        private ServiceDto _service;

        public ServiceDto Service
        {
            get { return _service; }
            set { _service = value; }
        }

        public MyServEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region

    /// <summary>
    /// Mixes public fields (Client, Clients, ClientItems, Count) with properties over private
    /// fields.
    /// </summary>
    [Serializable]
    public class CustEventResult : EventResult
    {
        public ClientDto Client;
        public IList<ClientDto> Clients;
        public IList<ClientItem> ClientItems;
        /// <summary>
        /// Count is its own int and is not computed from Clients or ClientItems, so it may differ
        /// from their lengths. It defaults to 0.
        /// </summary>
        public int Count;

        /// <summary>
        ///     referralUUID
        /// </summary>
        private IList<string> _refs;

        public IList<string> Refers
        {
            get { return _refs; }
            set { _refs = value; }
        }

        /// <summary>
        ///     gender,mobile
        /// </summary>
        private IList<string> _lbls;

        public IList<string> Labels
        {
            get { return _lbls; }
            set { _lbls = value; }
        }

        private IList<DyFieldDto> _dyFields;

        public IList<DyFieldDto> DyFields
        {
            get { return _dyFields; }
            set { _dyFields = value; }
        }

        /// <summary>
        /// A two-level map: an outer string key leads to an inner dictionary of DyEntryDto keyed by
        /// string. Reading Entries[a][b] throws KeyNotFoundException if either key is missing,
        /// while TryGetValue at each level avoids the exception.
        /// </summary>
        private Dictionary<string, Dictionary<string, DyEntryDto>> _entryDict;

        public Dictionary<string, Dictionary<string, DyEntryDto>> Entries
        {
            get { return _entryDict; }
            set { _entryDict = value; }
        }

        /// <summary>
        /// A concrete List&lt;TranItem&gt;, independent of the client members above.
        /// </summary>
        private List<TranItem> _tranItems;

        public List<TranItem> TranItems
        {
            get { return _tranItems; }
            set { _tranItems = value; }
        }

        public CustEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion

    #region

    /// <summary>
    /// Two public string fields, both null until the producer assigns them.
    /// </summary>
    [Serializable]
    public class LicenseEventResult : EventResult
    {
        public string LicenseStr;
        public string TFlag;

        public LicenseEventResult(string eventName)
            : base(eventName)
        {
        }
    }

    #endregion
}

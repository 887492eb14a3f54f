using System.Collections.Generic;
using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// One sold item (a closed appointment's service, a product or a pre-purchased item) with its
    /// tax lines.
    /// </summary>
    public class SaleRecord : Trackable
    {
        public virtual int RecordNo { get; set; }
        public virtual string ProductId { get; set; }
        public virtual string ProductName { get; set; }
        public virtual string ProductInfo { get; set; }
        public virtual string ClientId { get; set; }
        public virtual string OrderId { get; set; }
        public virtual decimal UnitPrice { get; set; }
        public virtual decimal UnitCost { get; set; }
        public virtual int Qty { get; set; }
        public virtual string SoldBy { get; set; }
        public virtual decimal Commission { get; set; }
        public virtual string VenderId { get; set; }
        public virtual IList<SaleRecordTaxItem> TaxItems { get; set; }
    }
}

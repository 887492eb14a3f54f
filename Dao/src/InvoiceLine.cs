using System.Collections.Generic;
using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// One line of an invoice; RefId is the id of the sale record it bills.
    /// </summary>
    public class InvoiceLine : Identifiable
    {
        public virtual string InvoiceId { get; set; }
        public virtual string RefId { get; set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual int Qty { get; set; }
        public virtual decimal Unit { get; set; }
        public virtual IList<InvoiceTaxItem> TaxItems { get; set; }
    }
}

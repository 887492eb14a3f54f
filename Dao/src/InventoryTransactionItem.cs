/*
 * Describes one line of an inventory transaction: a product reference with copied name, code and
 * barcode, a quantity in a unit, and decimal pricing amounts.
 */
using Dao.Generic;

namespace Dao
{
#pragma warning disable CS1591
    public class InventoryTransactionItem : Identifiable
    {
        /// <summary>
        /// Points to the parent record by id string, not by object reference.
        /// </summary>
        public virtual string ParentId { get; set; }
        public virtual string ProdId { get; set; }
        public virtual string ProdName { get; set; }
        public virtual string ProdCode { get; set; }
        public virtual string Barcode { get; set; }
        public virtual decimal Quantity { get; set; }
        public virtual string Unit { get; set; }
        /// <summary>
        /// Amounts are stored as given; no totals are computed here.
        /// </summary>
        public virtual decimal UnitPrice { get; set; }
        public virtual decimal Discount { get; set; }
        public virtual decimal TaxRate { get; set; }
        public virtual decimal OtherCharge { get; set; }
        public virtual string Remark { get; set; }

    }
}

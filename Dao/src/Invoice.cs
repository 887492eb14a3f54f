using System;
using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// Invoice header; its lines are kept in InvoiceLine rows that name the invoice by id.
    /// </summary>
    public class Invoice : Trackable
    {
        public virtual int InvoiceNo { get; set; }
        public virtual string BillTo { get; set; }
        public virtual string ShipTo { get; set; }
        public virtual string Remark { get; set; }
        public virtual DateTime BillingDate { get; set; }
        public virtual bool IsValid { get; set; }
        public virtual string Comments { get; set; }
        public virtual string VenderId { get; set; }
    }
}

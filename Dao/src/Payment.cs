using System;
using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// One payment; AccountId holds the paying client's id and TransactionType the payment method
    /// name.
    /// </summary>
    public class Payment : Trackable
    {
        public virtual string InvoiceId { get; set; }
        public virtual string AccountId { get; set; }
        public virtual decimal Amount { get; set; }
        public virtual string TransactionType { get; set; }
        public virtual DateTime TransactionDate { get; set; }
        public virtual string Note { get; set; }
        public virtual string VenderId { get; set; }
    }
}

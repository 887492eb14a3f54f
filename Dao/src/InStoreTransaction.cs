/*
 * Holds one in-store transaction record: who it belongs to, its amount, the balance before and
 * after it, links to an invoice, payment and reference, its type, and who created it and when.
 * Each property only reads or writes its own backing field, so no value is checked, derived or
 * kept in step with another.
 */
namespace Dao
{
    using Common;
    using Dao.Generic;
    using System;

    /// <summary>
    /// Inherits from Identifiable; every property is virtual, so a subclass can override any
    /// accessor.
    /// </summary>
    public class InStoreTransaction : Identifiable
    {
        private string custId;
        private string description;
        private string invoiceId;
        private string paymentId;
        private InStoreType transactionType;
        /// <summary>
        /// Defaults to DateTime.MinValue when never set.
        /// </summary>
        private DateTime createdAt;
        private string createdBy;
        /// <summary>
        /// Like the other decimal fields, this starts at 0 until assigned.
        /// </summary>
        private decimal amount;
        private string refId;
        /// <summary>
        /// Nothing here ties the two balances to Amount; for example, AmountBefore 50 and Amount 20
        /// do not make AmountAfter 70 unless a caller sets it.
        /// </summary>
        private decimal amountBefore;
        private decimal amountAfter;
        private string venderId;

        public virtual string CustId
        {
            get => 
                this.custId;
            set => 
                this.custId = value;
        }

        public virtual string Description
        {
            get => 
                this.description;
            set => 
                this.description = value;
        }

        public virtual string InvoiceId
        {
            get => 
                this.invoiceId;
            set => 
                this.invoiceId = value;
        }

        public virtual string PaymentId
        {
            get => 
                this.paymentId;
            set => 
                this.paymentId = value;
        }

        public virtual InStoreType TransactionType
        {
            get => 
                this.transactionType;
            set => 
                this.transactionType = value;
        }

        public virtual DateTime CreatedAt
        {
            get => 
                this.createdAt;
            set => 
                this.createdAt = value;
        }

        public virtual string CreatedBy
        {
            get => 
                this.createdBy;
            set => 
                this.createdBy = value;
        }

        public virtual decimal Amount
        {
            get => 
                this.amount;
            set => 
                this.amount = value;
        }

        public virtual string RefId
        {
            get => 
                this.refId;
            set => 
                this.refId = value;
        }

        public virtual decimal AmountBefore
        {
            get => 
                this.amountBefore;
            set => 
                this.amountBefore = value;
        }

        public virtual decimal AmountAfter
        {
            get => 
                this.amountAfter;
            set => 
                this.amountAfter = value;
        }

        /// <summary>
        /// Like the other string fields, this is null until assigned.
        /// </summary>
        public virtual string VenderId
        {
            get => 
                this.venderId;
            set => 
                this.venderId = value;
        }
    }
}

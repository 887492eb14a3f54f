/*
 * One payment made against an invoice, recording the account, the amount, a transaction type and
 * its date, plus a note and a vender id. It only stores values and computes nothing.
 */
using System;

namespace Dto
{
    [Serializable]
    public class PaymentDto : TrackableDto
    {
        /// <summary>
        /// A string reference to an invoice. Nothing here checks that the invoice exists.
        /// </summary>
        private String _invoiceId;
        private String _accountId;
        /// <summary>
        /// No sign or range check, so zero and negative amounts are stored as given.
        /// </summary>
        private decimal _amount;
        /// <summary>
        /// Free-form text. Any value is accepted.
        /// </summary>
        private String _transactionType;
        /// <summary>
        /// Reads as DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime _transactionDate;
        private String _note;
        private String _venderId;

        public String InvoiceId
        {
            get { return this._invoiceId; }
            set { this._invoiceId = value; }
        }

        public String AccountId
        {
            get { return this._accountId; }
            set { this._accountId = value; }
        }

        public decimal Amount
        {
            get { return this._amount; }
            set { this._amount = value; }
        }

        public String TransactionType
        {
            get { return this._transactionType; }
            set { this._transactionType = value; }
        }

        public DateTime TransactionDate
        {
            get { return _transactionDate; }
            set { this._transactionDate = value; }
        }

        public String Note
        {
            get { return this._note; }
            set { this._note = value; }
        }

        public String VenderId
        {
            get { return this._venderId; }
            set { this._venderId = value; }
        }
    }
}

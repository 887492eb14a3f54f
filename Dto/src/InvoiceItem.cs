/*
 * A flat invoice row that carries display names and money figures as plain stored values. Unlike
 * InvoiceDto it has no lines and computes nothing.
 */
using System;

namespace Dto
{
    [Serializable]
    public class InvoiceItem : IdentifiableDto
    {
        private int _invoiceNo;
        /// <summary>
        /// The party name is stored next to the BillTo value, so both have to be filled in
        /// separately.
        /// </summary>
        private String _billToName;
        private String _billTo;
        private String _shipTo;
        /// <summary>
        /// Filled in separately from ShipTo, like BillToName.
        /// </summary>
        private String _shipToName;
        private String _remark;
        /// <summary>
        /// Reads as DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime _billingDate;
        private Boolean _isValid;
        private String _comments;
        /// <summary>
        /// Total, Paid and Balance are independent fields. Nothing here keeps Balance equal to
        /// Total minus Paid; whoever fills the object sets each one.
        /// </summary>
        private decimal _total;
        private decimal _paid;
        private decimal _balance;

        /// <summary>
        /// VenderName sits beside VenderId and is not derived from it.
        /// </summary>
        private String _venderId;
        private String _venderName;

        public int InvoiceNo
        {
            get { return this._invoiceNo; }
            set { this._invoiceNo = value; }
        }

        public String BillToName
        {
            get { return this._billToName; }
            set { this._billToName = value; }
        }

        public String BillTo
        {
            get { return this._billTo; }
            set { this._billTo = value; }
        }

        public String ShipTo
        {
            get { return this._shipTo; }
            set { this._shipTo = value; }
        }

        public String ShipToName
        {
            get { return this._shipToName; }
            set { this._shipToName = value; }
        }

        public String Remark
        {
            get { return this._remark; }
            set { this._remark = value; }
        }

        public DateTime BillingDate
        {
            get { return _billingDate; }
            set { this._billingDate = value; }
        }

        public Boolean IsValid
        {
            get { return this._isValid; }
            set { this._isValid = value; }
        }

        public String Comments
        {
            get { return this._comments; }
            set { this._comments = value; }
        }

        public decimal Total
        {
            get { return this._total; }
            set { this._total = value; }
        }

        public decimal Paid
        {
            get { return this._paid; }
            set { this._paid = value; }
        }

        public decimal Balance
        {
            get { return this._balance; }
            set { this._balance = value; }
        }

        public String VenderId
        {
            get { return this._venderId; }
            set { this._venderId = value; }
        }

        public String VenderName
        {
            get { return this._venderName; }
            set { this._venderName = value; }
        }
    }
}

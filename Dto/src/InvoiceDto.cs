/*
 * Holds one invoice: its header fields, its bill-to and ship-to parties and a list of lines. Money
 * totals are not stored but recomputed from the lines on every read. addLine creates the list on
 * first use and stamps each line with this invoice's Id, so Id should be set before lines are
 * added. SubTotal sums line amounts, Total adds the lines' tax to that, and TaxAmount groups tax
 * item amounts by tax name. Removal and lookup match lines on RefId.
 */
using System;
using System.Collections.Generic;

namespace Dto
{
    [Serializable]
    public class InvoiceDto : TrackableDto
    {
        private int _invoiceNo;
        private String _billTo;
        private ClientDto _billToClient;
        private String _shipTo;
        private ClientDto _shipToClient;
        private String _remark;
        private DateTime _billingDate;
        /// <summary>
        /// Stays null until addLine or the Lines setter assigns it, which is why every member below
        /// checks for null before walking it.
        /// </summary>
        private IList<InvoiceLineDto> _lines;
        private Boolean _isValid;
        private String _comments;
        private String _venderId;

        public int InvoiceNo
        {
            set { this._invoiceNo = value; }
            get { return this._invoiceNo; }
        }

        public String BillTo
        {
            set { this._billTo = value; }
            get { return this._billTo; }
        }

        public ClientDto BillToClient
        {
            set { this._billToClient = value; }
            get { return this._billToClient; }
        }

        public String ShipTo
        {
            set { this._shipTo = value; }
            get { return this._shipTo; }
        }

        public ClientDto ShipToClient
        {
            set { this._shipToClient = value; }
            get { return this._shipToClient; }
        }

        public String Remark
        {
            set { this._remark = value; }
            get { return this._remark; }
        }

        public DateTime BillingDate
        {
            set { this._billingDate = value; }
            get { return this._billingDate; }
        }

        public IList<InvoiceLineDto> Lines
        {
            set { this._lines = value; }
            get { return this._lines; }
        }

        public Boolean IsValid
        {
            set { this._isValid = value; }
            get { return this._isValid; }
        }

        public String Comments
        {
            set { this._comments = value; }
            get { return _comments; }
        }

        public String VenderId
        {
            set { this._venderId = value; }
            get { return this._venderId; }
        }

        public void addLine(InvoiceLineDto line)
        {
            if (Lines == null)
                Lines = new List<InvoiceLineDto>();

            // InvoiceId is copied from Id at the moment of adding, so changing Id afterwards does
            // not update lines already in the list.
            line.InvoiceId = Id;
            // Nothing here rejects a second line with the same RefId.
            Lines.Add(line);
        }

        public void RemoveAllLine()
        {
            // Clears the existing list in place, so any other reference to the same list object
            // sees it emptied as well.
            if (Lines != null)
                Lines.Clear();
        }

        /// <summary>
        /// Removes only the first line whose RefId equals refId. Returning right after Remove ends
        /// the foreach before it can step on the changed list. Equals is called on each line's
        /// RefId, so a line with a null RefId throws NullReferenceException when it is reached.
        /// </summary>
        public void RemoveLineByRefId(String refId)
        {
            if (Lines != null)
            {
                foreach (InvoiceLineDto line in Lines)
                {
                    if (line.RefId.Equals(refId))
                    {
                        Lines.Remove(line);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true at the first line whose RefId matches, and false when Lines is null or no
        /// line matches.
        /// </summary>
        public bool HasItem(String refId)
        {
            if (Lines == null)
                return false;

            foreach (InvoiceLineDto line in Lines)
            {
                if (line.RefId.Equals(refId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sums each line's Amount (Unit * Qty) and gives 0 when Lines is null. For example, lines
        /// of 2 x 5.00 and 1 x 3.50 give 13.50.
        /// </summary>
        public decimal SubTotal
        {
            get
            {
                decimal sub = new decimal(0);
                if (Lines != null)
                {
                    foreach (InvoiceLineDto line in Lines)
                    {
                        sub += line.Amount;
                    }
                }

                return sub;
            }
        }

        /// <summary>
        /// Adds each line's TaxAmout and then SubTotal, so the list is walked twice. With a
        /// subtotal of 13.50 and line taxes of 0.65 and 0.18, Total is 14.33.
        /// </summary>
        public decimal Total
        {
            get
            {
                decimal tax = new decimal(0);
                if (Lines != null)
                {
                    foreach (InvoiceLineDto line in Lines)
                    {
                        tax += line.TaxAmout;
                    }
                }
                return SubTotal + tax;
            }
        }

        /// <summary>
        /// Builds a new dictionary on each read, keyed by tax item Name with the default
        /// case-sensitive string comparison. Amounts under the same name are added across lines, so
        /// "GST" 0.50 on one line and "GST" 0.25 on another give GST = 0.75.
        /// </summary>
        public Dictionary<String, decimal> TaxAmount
        {
            get
            {
                Dictionary<String, decimal> tax = new Dictionary<string, decimal>();
                if (Lines != null)
                {
                    foreach (InvoiceLineDto line in Lines)
                    {
                        if (line.TaxItems != null)
                        {
                            foreach(InvoiceTaxItemDto taxItem in line.TaxItems)
                            {
                                // A null Name makes ContainsKey throw ArgumentNullException.
                                if (tax.ContainsKey(taxItem.Name))
                                    tax[taxItem.Name] = tax[taxItem.Name] + taxItem.Amount;
                                else
                                    tax.Add(taxItem.Name, taxItem.Amount);
                            }
                        }
                    }
                }
                return tax;
            }
        }
    }
}

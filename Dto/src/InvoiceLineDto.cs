/*
 * One invoice line: a quantity, a unit price and an optional list of tax items. Amount and
 * TaxAmout are computed on read and are used by InvoiceDto for its totals.
 */
using System;
using System.Collections.Generic;

namespace Dto
{
    [Serializable]
    public class InvoiceLineDto : IdentifiableDto
    {
        /// <summary>
        /// InvoiceDto.addLine sets this from the invoice's Id when the line is added.
        /// </summary>
        private String _invoiceId;
        /// <summary>
        /// InvoiceDto's removal and lookup match on this value.
        /// </summary>
        private String _refId;
        private String _name;
        private String _description;
        private int _qty;
        private decimal _unit;
        private IList<InvoiceTaxItemDto> _taxItems;

        public String InvoiceId
        {
            set { this._invoiceId = value; }
            get { return this._invoiceId; }
        }

        public String RefId
        {
            set { this._refId = value; }
            get { return this._refId; }
        }

        public String Name
        {
            set { this._name = value; }
            get { return this._name; }
        }

        public String Description
        {
            set { this._description = value; }
            get { return this._description; }
        }

        public int Qty
        {
            set { this._qty = value; }
            get { return this._qty; }
        }

        public decimal Unit
        {
            set { this._unit = value; }
            get { return this._unit; }
        }
        public IList<InvoiceTaxItemDto> TaxItems
        {
            get { return this._taxItems; }
            set { this._taxItems = value; }
        }

        /// <summary>
        /// The int Qty is widened to decimal and no rounding is applied. For example, Unit 4.25
        /// with Qty 3 gives 12.75.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return Unit * Qty;
            }
        }

        /// <summary>
        /// Sums the stored Amount of each tax item and gives 0 when TaxItems is null. It does not
        /// recompute tax from rates, so the item amounts have to be set already.
        /// </summary>
        public decimal TaxAmout
        {
            get
            {
                decimal tax = new decimal(0);
                if (TaxItems != null)
                {
                    foreach (InvoiceTaxItemDto item in TaxItems)
                    {
                        tax += item.Amount;
                    }
                }
                return tax;
            }
        }
    }
}

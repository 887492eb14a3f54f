/*
 * A sale of one product line: price, cost, quantity, the seller and commission, plus a list of
 * per-sale tax items. AddTax computes and stores each tax amount once from UnitPrice and Qty, so
 * price and quantity should be final before taxes are added. SaleStr and Display build localized
 * text for showing the sale, with currency formatted by StrUtil.ToCurrency.
 */
using System;
using System.Collections.Generic;

namespace Dto
{
    [Serializable]
    public class SaleRecordDto : TrackableDto
    {
        private int _recordNo;
        private String _productId;
        private String _productName;
        private String _productInfo;
        private String _clientId;
        private String _orderId;
        private decimal _unitPrice;
        /// <summary>
        /// UnitCost and Commission are only stored. No member here uses them in a calculation.
        /// </summary>
        private decimal _unitCost;
        private int _qty;
        private String _soldBy;
        private decimal _commission;
        private String _venderId;

        private String _venderName;
        /// <summary>
        /// Stays null until AddTax or the setter assigns it.
        /// </summary>
        private IList<SaleRecordTaxItemDto> _taxItems;

        public int RecordNo
        {
            get { return this._recordNo; }
            set { this._recordNo = value; }
        }

        public String ProductId
        {
            get { return this._productId; }
            set { this._productId = value; }
        }

        public String ProductName
        {
            get { return this._productName; }
            set { this._productName = value; }
        }

        public String ProductInfo
        {
            get { return this._productInfo; }
            set { this._productInfo = value; }
        }

        public String ClientId
        {
            get { return this._clientId; }
            set { this._clientId = value; }
        }

        public String OrderId
        {
            get { return this._orderId; }
            set { this._orderId = value; }
        }

        public decimal UnitPrice
        {
            get { return this._unitPrice; }
            set { this._unitPrice = value; }
        }

        public decimal UnitCost
        {
            get { return this._unitCost; }
            set { this._unitCost = value; }
        }

        public int Qty
        {
            get { return this._qty; }
            set { this._qty = value; }
        }

        public String SoldBy
        {
            get { return this._soldBy; }
            set { this._soldBy = value; }
        }

        public decimal Commission
        {
            get { return this._commission; }
            set { this._commission = value; }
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

        public IList<SaleRecordTaxItemDto> TaxItems
        {
            get { return this._taxItems; }
            set { this._taxItems = value; }
        }

        public String SaleStr
        {
            get
            {
                // The first line is the product name. The second holds quantity and unit price,
                // with labels taken from the SchedulerResource resource strings.
                String str = ProductName + "\r\n" + 
                    AppResource.SchedulerResource.C_QTY + ": " + Qty.ToString() + "      " +
                    AppResource.SchedulerResource.Title_Sale_UnitPrice + ": " + Common.Util.StrUtil.ToCurrency(UnitPrice);

                // The tax line is added only when at least one tax item exists, so a sale with no
                // taxes has no trailing line break.
                if (TaxItems != null && TaxItems.Count > 0)
                {
                    str += "\r\n";
                    foreach (SaleRecordTaxItemDto taxItem in TaxItems)
                    {
                        // Each item is written as name, rate in parentheses, then amount. TaxValue
                        // uses the default decimal ToString, so its decimal separator follows the
                        // current culture.
                        str += taxItem.Name + "(" + taxItem.TaxValue + "%): " + Common.Util.StrUtil.ToCurrency(taxItem.Amount) + " ";
                    }
                }

                return str;
            }
        }

        /// <summary>
        /// The amount is UnitPrice * taxRate / 100 * Qty, rounded to 2 places with Math.Round's
        /// default to-even rounding. For example, 9.99 at 13% with Qty 3 gives 1.2987 * 3 = 3.8961,
        /// which becomes 3.90. The amount is fixed when the item is added, so later changes to
        /// price or quantity do not update it. A repeated tax name adds a second item.
        /// </summary>
        public void AddTax(String taxName, decimal taxRate)
        {
            if (TaxItems == null)
                TaxItems = new List<SaleRecordTaxItemDto>();

            // SaleRecordId is copied from Id at call time.
            TaxItems.Add(new SaleRecordTaxItemDto { SaleRecordId = Id, Name = taxName, TaxValue = taxRate, Amount = System.Math.Round(UnitPrice * taxRate / 100 * Qty, 2) });
        }

        /// <summary>
        /// One-line form of the sale. Tax items are not included, for example "Widget $5.00 x 2" if
        /// ToCurrency adds a dollar sign.
        /// </summary>
        public String Display
        {
            get
            {
                return ProductName + " " + Common.Util.StrUtil.ToCurrency(this.UnitPrice) + " x " + this.Qty;
            }
        }
    }
}

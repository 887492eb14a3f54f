/*
 * Holds one prepaid item bound to a client: its value, converted points, tax ids, and links to the
 * invoices and sale record involved. A non-empty SaleRecordId marks the item as consumed, and both
 * IsConsumed and Status read that same test.
 */
using System;
using Common.Util;

namespace Dto
{
    [Serializable()]
    public class PrePurchasedItemDto:TrackableDto
    {
        /// <summary>
        /// bind to whom?
        /// </summary>
        public String ClientId { get; set; }

        public String Name { get; set; }

        /// <summary>
        /// pre paid value
        /// </summary>
        public Decimal ItemValue { get; set; }

        public Int32 ConvertedPoints { get; set; }

        public String RefId { get; set; }

        public String SaleRecordId { get; set; }

        public String SourceInvoiceId { get; set; }

        public String InvoiceId { get; set; }


        public String Taxs { get; set; }

        public Int32 LineNum { get; set; }

       
        #region Properties for Display
        public String NameAndPrice
        {
            get { return Name + " " + StrUtil.ToCurrency(ItemValue); }
        }

        /// <summary>
        /// The item counts as consumed when SaleRecordId is neither null nor empty.
        /// </summary>
        public bool IsConsumed()
        {
            return !string.IsNullOrEmpty(SaleRecordId);
        }

        public String Status
        {
            get {
                return string.IsNullOrEmpty(SaleRecordId) ? "":AppResource.SchedulerResource.C_Consumed;
            }
        }

        /// <summary>
        /// Uses the same exact, untrimmed comma-split match as the product's HasTax, so an empty
        /// Taxs gives false and "A, B" does not match "B".
        /// </summary>
        public Boolean HasTax(String id)
        {
            if (!string.IsNullOrEmpty(Taxs))
            {
                string[] taxIds = Taxs.Split(',');
                foreach (string tax in taxIds)
                {
                    if (tax.Equals(id))
                        return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Prefixes the name with the bracketed in-store label.
        /// </summary>
        public String Label
        {
            get { return "[" + AppResource.SchedulerResource.C_InStore + "]" + Name; }
        }

        #endregion

    }
}

/*
 * Gives a display-oriented view of a prepaid item. Besides the item's own fields, it carries
 * invoice numbers, the consumed date and vendor details for listing. Its Status follows the same
 * consumed rule as the item DTO.
 */
using System;
using Common.Util;

namespace Dto
{
    [Serializable()]
    public class PrePurchasedItemViewItem : TrackableDto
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
        /// <summary>
        /// display only
        /// </summary>
        public String RefServiceInfo { get; set; }

        public String Taxs { get; set; }

        public Int32 SourceInvoiceNo { get; set; }

        public String SourceInvoiceId { get; set; }

        public String SaleRecordId { get; set; }

        public String InvoiceId { get; set; }

        public Int32 InvoiceNo { get; set; }

        public DateTime? ConsumedAt { get; set; }

        //display only
        public String VenderId { get; set; }
        public String VenderName { get; set; }

        #region Properties for Display

        /// <summary>
        /// Returns the consumed label when SaleRecordId is non-empty and an empty string otherwise,
        /// so rows for unconsumed items show a blank status.
        /// </summary>
        public String Status
        {
            get
            {
                return string.IsNullOrEmpty(SaleRecordId) ? "" : AppResource.SchedulerResource.C_Consumed;
            }
        }

        #endregion



    }
}

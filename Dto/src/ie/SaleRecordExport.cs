/*
 * FileHelpers layout for sale rows in a comma-separated file; columns follow field order and one
 * leading line is skipped when reading.
 */
using Common.Util;
using FileHelpers;
using System;

namespace Dto.ie
{
    [Serializable]
    [DelimitedRecord(",")]
    [IgnoreFirst(1)]
    public class SaleRecordExport
    {
        public int? RecordNo;
        [FieldQuoted('"', QuoteMode.OptionalForBoth, MultilineMode.NotAllow)]
        public string ProductName;
        [FieldQuoted('"', QuoteMode.OptionalForBoth, MultilineMode.AllowForBoth)]
        public string Remark;
        /// <summary>
        /// ProductInfo is always written quoted and may span lines, unlike ProductName, which may
        /// be quoted but stays on one line.
        /// </summary>
        [FieldQuoted('"', QuoteMode.AlwaysQuoted, MultilineMode.AllowForBoth)]
        public string ProductInfo;
        public decimal UnitPrice;
        public int Qty;
        public decimal UnitCost;
        public string TS;
        [FieldQuoted('"', QuoteMode.OptionalForBoth, MultilineMode.NotAllow)]
        public string SoldBy;
        public decimal Commission;
        public string OrderId;
        public string Location;

    }
}

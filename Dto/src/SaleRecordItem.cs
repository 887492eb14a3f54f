/*
 * One sale line: record number, product name and info, order id, unit price and cost, quantity,
 * seller id and name, commission, time, and vendor id and name.
 */
using System;
using Common;
using Common.Util;

namespace Dto
{
    [Serializable]
    public class SaleRecordItem: IdentifiableDto
    {
        public int RecordNo { get; set; }
        public string ProductName { get; set; }
        public string ProductInfo { get; set; }
        public string OrderId { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal UnitCost { get; set; }
        public int Qty { get; set; }
        public string SoldBy { get; set; }
        public string SoldByName { get; set; }
        public decimal Commission { get; set; }
        public DateTime Timestamp { get; set; }
        public string VenderId { get; set; }
        public string VenderName { get; set; }
    }
}

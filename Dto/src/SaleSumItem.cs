/*
 * Totals of sales and commission for one seller, identified by SoldBy and shown by SoldByName.
 */
using System;
using Common;
using Common.Util;

namespace Dto
{
    [Serializable]
    public class SaleSumItem : IdentifiableDto
    {
        
        public decimal TotalSale { get; set; }
        public decimal TotalCommission { get; set; }
        public string SoldBy { get; set; }
        public string SoldByName { get; set; }
    }
}

/*
 * One named tax entry on a sale record, linked by SaleRecordId, with its value and amount, laid
 * out like InvoiceTaxItemDto.
 */
using Common.Util;
using System;

namespace Dto
{
    [Serializable]
    public class SaleRecordTaxItemDto : IdentifiableDto
    {
        
        public string SaleRecordId { get; set; }
        public string Name { get; set; }
        public decimal TaxValue { get; set; }
        public decimal Amount { get; set; }
    }
}

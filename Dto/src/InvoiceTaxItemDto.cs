/*
 * One named tax entry on an invoice line, linked by InvoiceLineId, with its value and amount.
 */
using Common.Util;
using System;

namespace Dto
{
    [Serializable]
    public class InvoiceTaxItemDto : IdentifiableDto
    {
        public string InvoiceLineId { get; set; }
        public string Name { get; set; }
        public decimal TaxValue { get; set; }
        public decimal Amount { get; set; }
    }
}

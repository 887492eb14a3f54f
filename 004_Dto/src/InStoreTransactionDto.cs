using System;
using Common;

namespace Dto
{
    /// <summary>
    /// A change of a customer's in-store credit, points or items. Description is written and Desc read
    /// for the same text (GAPS.md 8.1); the callers are pointed at one name later.
    /// </summary>
    [Serializable]
    public class InStoreTransactionDto : IdentifiableDto
    {
        public string CustId { get; set; }
        public string VenderId { get; set; }
        public InStoreType TransactionType { get; set; }
        public decimal Amount { get; set; }
        public decimal AmountBefore { get; set; }
        public decimal AmountAfter { get; set; }
        public string PaymentId { get; set; }
        public string InvoiceId { get; set; }
        public string Description { get; set; }
        public string Desc { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}

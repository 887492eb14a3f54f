/*
 * Serializable record of one InStoreType transaction for a customer (CustId) at a VenderId. It
 * holds Amount plus the balances before and after, and may refer to a payment and an invoice by
 * id. The three amounts are stored as given; nothing here checks that they agree.
 */
using System;
using Common;

namespace Dto
{
    /// <summary>
    /// A change of a customer's in-store credit, points or items.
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
        public DateTime CreatedAt { get; set; }
    }
}

/*
 * A serializable display row. Unlike InStoreTransactionDto, it holds the transaction type as text
 * and adds PaymentType and VenderName.
 */
using System;

namespace Dto
{
    /// <summary>A row of a customer's in-store transaction list.</summary>
    [Serializable]
    public class InStoreTransactionItem : IdentifiableDto
    {
        public string CustId { get; set; }
        public string TransactionType { get; set; }
        public DateTime CreatedAt { get; set; }
        public decimal Amount { get; set; }
        public string PaymentType { get; set; }
        public string VenderId { get; set; }
        public string VenderName { get; set; }
    }
}

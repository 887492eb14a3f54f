/*
 * One payment against an invoice, which it names by both id and number, with the account and
 * vendor each given by id and display name, plus amount, type, date and note; further fields come
 * from TrackableDto.
 */
using System;
using Common;
using Common.Util;

namespace Dto
{
    [Serializable]
    public class PaymentItem : TrackableDto
    {
        public string InvoiceId { get; set; }
        public int InvoiceNo { get; set; }
        public string AccountId { get; set; }
        public string AccountName { get; set; }
        public decimal Amount { get; set; }
        public string TransactionType { get; set; }
        public DateTime TransactionDate { get; set; }
        public string Note { get; set; }
        public string VenderId { get; set; }
        public string VenderName { get; set; }
    }
}

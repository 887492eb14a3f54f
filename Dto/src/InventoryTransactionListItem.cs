/*
 * Serializable list row carrying the same header fields as InventoryTransactionDto but no item
 * lines. It adds RecordNo and the IsMerged and IsVoid flags, and it derives from TrackableDto
 * rather than IdentifiableDto.
 */
using System;

namespace Dto
{
    /// <summary>A row of the inventory transaction list.</summary>
    [Serializable]
    public class InventoryTransactionListItem : TrackableDto
    {
        public string Provider { get; set; }
        public string Warehouse { get; set; }
        public decimal Discount { get; set; }
        public string OriBillNo { get; set; }
        public int RecordNo { get; set; }
        public bool IsReceive { get; set; }
        public bool IsMerged { get; set; }
        public bool IsVoid { get; set; }
        public string Remark { get; set; }
        public decimal Total { get; set; }
        public DateTime OriDate { get; set; }
    }
}

/*
 * Serializable header of an inventory transaction, with its lines in Items. Total is a stored
 * value; nothing here computes it from Items or applies Discount to it.
 */
using System;
using System.Collections.Generic;

namespace Dto
{
    [Serializable]
    public class InventoryTransactionDto : IdentifiableDto
    {
        public string Provider { get; set; }
        public string Warehouse { get; set; }
        public decimal Discount { get; set; }
        public string OriBillNo { get; set; }
        public DateTime OriDate { get; set; }
        public string Remark { get; set; }
        public decimal Total { get; set; }
        public bool IsReceive { get; set; }
        public IList<InventoryTransactionItemDto> Items { get; set; }
    }
}

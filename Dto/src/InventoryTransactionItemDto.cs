/*
 * One serializable line of an inventory transaction: product id, quantity and unit price.
 */
using System;

namespace Dto
{
    [Serializable]
    public class InventoryTransactionItemDto : IdentifiableDto
    {
        public string ProdId { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
    }
}

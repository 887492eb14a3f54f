using System;

namespace Dto
{
    [Serializable]
    public class InventoryTransactionItemDto : IdentifiableDto
    {
    }
}

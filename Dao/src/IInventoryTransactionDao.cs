/*
 * InventoryTransaction storage with an extra by-id lookup beside the inherited Get.
 */
using Dao.Generic;

namespace Dao
{
    public interface
        IInventoryTransactionDao : IGenericDao<InventoryTransaction, string>
    {
        InventoryTransaction FindById(string id);
    }
}

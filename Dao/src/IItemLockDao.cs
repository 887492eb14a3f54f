/*
 * ItemLock storage with lookup of the lock record for an item id.
 */
using Dao.Generic;

namespace Dao
{
    public  interface IItemLockDao : IGenericDao<ItemLock, string>
    {
        ItemLock FindByItemId(string itemId);
    }
}

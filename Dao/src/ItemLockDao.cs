/*
 * Data access for item locks, adding a lookup of the lock held on one item id.
 */
using Dao.Generic;
using NHibernate;
using System.Linq;

namespace Dao
{
    public class ItemLockDao : HibernateDao<ItemLock, string>, IItemLockDao
    {
        /// <summary>
        /// Returns null when the item has no lock; SingleOrDefault throws if several locks share
        /// the item id.
        /// </summary>
        public ItemLock FindByItemId(string itemId)
        {
            return CurrentSession
                .QueryOver<ItemLock>()
                .Where(p => p.ItemId == itemId)
                .SingleOrDefault();
        }
    }
}

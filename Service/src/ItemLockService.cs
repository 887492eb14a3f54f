/*
 * Tracks item locks as stored ItemLock records keyed by item id. A record's presence means the
 * item is locked, and lockItem and unlockItem create or delete that record.
 */
using Dao;

namespace Service
{
    public class ItemLockService:IItemLockService
    {
        private IItemLockDao _dao;
        public IItemLockDao dao {
            get { return _dao; }
            set { _dao = value; }
        }

        public void lockItem(string itemId)
        {
            if (itemId == null) return;

            // Locking an already locked item does nothing, so repeat calls never add a second
            // record; null ids are ignored.
            ItemLock itemLock = dao.FindByItemId(itemId);
            if (itemLock == null)
            {
                itemLock = new ItemLock { ItemId = itemId };
                dao.Save(itemLock);
            }
        }

        public void unlockItem(string itemId)
        {
            if (itemId == null) return;

            ItemLock itemLock = dao.FindByItemId(itemId);
            if (itemLock != null)
            {
                dao.Delete(itemLock);
            }
        }

        public bool isItemLocked(string itemId)
        {
            return (dao.FindByItemId(itemId) == null ? false : true);
        }
    }
}

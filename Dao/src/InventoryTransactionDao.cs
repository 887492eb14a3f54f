/*
 * Data access for inventory transactions that loads a transaction together with its line items.
 */
using Dao.Generic;
using NHibernate;
using NHibernate.Linq;
using System.Linq;

namespace Dao
{
    public class InventoryTransactionDao : HibernateDao<InventoryTransaction, string>, IInventoryTransactionDao
    {
        public InventoryTransaction FindById(string id)
        {
            InventoryTransaction aInventoryTransaction = CurrentSession.QueryOver<InventoryTransaction>()
                .Where(p => p.Id == id).SingleOrDefault();

            // Forces Items to load while the session is still open, so later reads outside the
            // session need no lazy loading; an unknown id returns null.
            if (aInventoryTransaction != null)
                NHibernateUtil.Initialize(aInventoryTransaction.Items);

            return aInventoryTransaction;
        }
    }
}

/*
 * Data access for in-store transactions, adding a lookup of all transactions for one customer id.
 */
using Common;
using Dao.Generic;
using NHibernate;
using System.Collections.Generic;
using System.Linq;

namespace Dao
{
    public class InStoreTransactionDao : HibernateDao<InStoreTransaction, string>, IInStoreTransactionDao
    {
        /// <summary>
        /// Sorted newest first by creation time; the list is empty when the customer has none.
        /// </summary>
        public IList<InStoreTransaction> findByCustId(string custId)
        {
            return CurrentSession.QueryOver<InStoreTransaction>()
            .Where(p => p.CustId == custId)
            .OrderBy(p => p.CreatedAt).Desc.List();
        }
    }
}

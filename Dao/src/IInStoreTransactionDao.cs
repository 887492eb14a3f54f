/*
 * InStoreTransaction storage keyed by string id, plus a listing by the custId value.
 */
using Dao.Generic;
using System.Collections.Generic; 

namespace Dao
{
    public interface IInStoreTransactionDao : IGenericDao<InStoreTransaction, string>
    {
        IList<InStoreTransaction> findByCustId(string custId);
    }
}

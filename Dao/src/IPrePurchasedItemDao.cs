/*
 * PrePurchasedItem storage with a query listing all items of one client.
 */
using Dao.Generic;
using System.Collections.Generic;

namespace Dao
{
    public interface IPrePurchasedItemDao : IGenericDao<PrePurchasedItem, string>
    {
        IList<PrePurchasedItem> GetAllByClient(string cliendId);
    }
}

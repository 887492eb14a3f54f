/*
 * Account data access keyed by string id, adding lookup by name.
 */
using Dao.Generic;

namespace Dao
{
    public interface IAccountDao : IGenericDao<Account, string>
    {
       Account GetByName(string name); 

    }
}

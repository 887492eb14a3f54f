/*
 * CatItem storage keyed by string id, plus a root-node lookup by name.
 */
using Dao.Generic;

namespace Dao
{
    public interface ICatItemDao : IGenericDao<CatItem, string>
    {
       CatItem getRootNode(string name); 
    }
}

/*
 * ItemConvertor storage with a query listing convertors for a given prodId.
 */
using Dao.Generic;
using System.Collections.Generic;

namespace Dao
{
    public  interface IItemConvertorDao : IGenericDao<ItemConvertor, string>
    {
        IList<ItemConvertor> FindByProdId(string prodId);
    }
}

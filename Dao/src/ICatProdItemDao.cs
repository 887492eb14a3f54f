using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// Category-product links.
    /// </summary>
    public interface ICatProdItemDao : IGenericDao<CatProdItem, string>
    {
    }
}

using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// Tax items.
    /// </summary>
    public interface ITaxItemDao : IGenericDao<TaxItem, string>
    {
    }
}

using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// Products.
    /// </summary>
    public interface IMyProductDao : IGenericDao<MyProduct, string>
    {
    }
}

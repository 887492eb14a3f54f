using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// Loyalty points entries.
    /// </summary>
    public interface IPointItemDao : IGenericDao<PointItem, string>
    {
    }
}

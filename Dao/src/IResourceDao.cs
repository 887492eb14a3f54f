/*
 * ResourceInfo storage with a query that returns only the active resources.
 */
using System.Collections.Generic;
using Dao.Generic;
using Dao;

namespace Dao
{
    public interface IResourceDao : IGenericDao<ResourceInfo, string>
    {
        IList<ResourceInfo> ListActive();
    }
}

/*
 * DyEntry storage with a query returning all entries for an instance id.
 */
using Dao.Generic;
using System.Collections.Generic;

namespace Dao
{
    public interface IDyEntryDao : IGenericDao<DyEntry, string>
    {
        IList<DyEntry> GetByInstanceId(string instanceId);
    }
}

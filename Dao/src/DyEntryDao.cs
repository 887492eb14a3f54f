/*
 * Data access for dynamic field values, adding a fetch of every value stored for one instance id.
 */
using Dao.Generic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dao
{
    public class DyEntryDao : HibernateDao<DyEntry, String>, IDyEntryDao
    {
        /// <summary>
        /// Gives an empty list when the instance has no values.
        /// </summary>
        public IList<DyEntry> GetByInstanceId(String instanceId)
        {
            return CurrentSession.QueryOver<DyEntry>().Where(p => p.InstanceId == instanceId).List();
        }
    }
}

/*
 * Per-resource views of working hours built on the inherited generic operations: both methods load
 * every span and compare ResourceId in memory.
 */
using Dao.Generic;
using System;
using System.Collections.Generic;

namespace Dao
{
    public class WorkingHourDao : HibernateDao<TimeSpanInfo, string>, IWorkingHourDao
    {
        public IList<TimeSpanInfo> List(string resourceId)
        {
            IList<TimeSpanInfo> results = new List<TimeSpanInfo>();

            IList<TimeSpanInfo> all = List();
            foreach (TimeSpanInfo info in all)
            {

                // Equals is called on the stored ResourceId, so a span whose ResourceId is null
                // throws here.
                if (info.ResourceId.Equals(resourceId))
                    results.Add(info);
            }
            return results;
        }

        public void DeleteByResource(string resourcdId)
        {
            IList<TimeSpanInfo> all = List();
            foreach (TimeSpanInfo info in all)
            {
                if (info.ResourceId.Equals(resourcdId))
                {
                    // Each match is deleted on its own while the already loaded list is iterated.
                    Delete(info.Id); 
                }
            }
        }
    }
}

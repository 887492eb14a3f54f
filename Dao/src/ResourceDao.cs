/*
 * Finds active resources by loading the whole table through the inherited List, then filtering on
 * IsActive in memory.
 */
using System.Collections.Generic;
using Dao.Generic;
using NHibernate;

namespace Dao
{
    public class ResourceDao : HibernateDao<ResourceInfo, string>, IResourceDao
    {
        public IList<ResourceInfo> ListActive()
        {
            IList<ResourceInfo> activeResources = new List<ResourceInfo>();
            // Every row is loaded before filtering; an empty table yields an empty list.
            IList<ResourceInfo> resources = List();

            foreach (ResourceInfo resource in resources)
            {
                if (resource.IsActive)
                    activeResources.Add(resource);
            }

            return activeResources; 

        }
    }
}

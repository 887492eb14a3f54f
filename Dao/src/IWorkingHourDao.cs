/*
 * Working-hour spans stored as TimeSpanInfo, listed or deleted per resource id.
 */
using System.Collections.Generic;
using Dao.Generic;
using Dao;

namespace Dao
{
    public interface IWorkingHourDao : IGenericDao<TimeSpanInfo, string>
    {
        IList<TimeSpanInfo> List(string resourceId);

        void DeleteByResource(string resourcdId);   
    }
}

/*
 * Adds an ascending sort by Name to the generic MyService data access, done inside the database
 * query.
 */
using Dao.Generic;
using NHibernate;
using System.Collections.Generic;
using System.Linq;

namespace Dao
{
    public class MyServiceDao : Dao.Generic.HibernateDao<MyService, string>, IMyServiceDao
    {
        public IList<MyService> ListByName()
        {
            return CurrentSession.QueryOver<MyService>().OrderBy(s => s.Name).Asc.List();
        }
    }
}

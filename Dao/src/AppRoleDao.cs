/*
 * Role data access that uses only the generic HibernateDao operations, keyed by string ids.
 */
using Dao;
using Dao.Generic;
using NHibernate;
using NHibernate.Criterion;

namespace Dao
{
    public class AppRoleDao : HibernateDao<AppRole, string>,IAppRoleDao 
    {

    }
}

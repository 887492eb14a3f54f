using System;
using System.Linq;
using Dao.Generic;
using NHibernate;
using NHibernate.Criterion;

namespace Dao
{
    public class AccountDao : HibernateDao<Account, string>, IAccountDao
    {
        public Account GetByName(string name)
        {
            if (String.IsNullOrEmpty(name))
                return null;

            // The name is matched whole and case-insensitively. More than one match throws, and an
            // empty name has already returned null.
            return CurrentSession.QueryOver<Account>().Where(Restrictions.Eq(Projections.SqlFunction("lower", NHibernateUtil.String, Projections.Property<Account>(p => p.Name)), name.ToLower())).SingleOrDefault();
        }
    }
}

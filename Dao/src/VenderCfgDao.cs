/*
 * Data access for VenderCfg that uses only the generic base operations and adds no queries.
 */
using Common;
using Dao.Generic;
using NHibernate;
using NHibernate.Linq;

namespace Dao
{
    public class VenderCfgDao : HibernateDao<VenderCfg, string>, IVenderCfgDao
    {
    }
}

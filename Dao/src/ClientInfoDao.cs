/*
 * Client-info data access adding a lookup by client id, which returns null when none matches and
 * throws when several do.
 */
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using Dao;

namespace Dao
{
    public class ClientInfoDao : Generic.HibernateDao<ClientInfo, string>, IClientInfoDao
    {
        public ClientInfo GetByClientId(string clientId)
        {
            return CurrentSession.QueryOver<ClientInfo>().Where(p => p.ClientId == clientId).SingleOrDefault();
        }
    }
}

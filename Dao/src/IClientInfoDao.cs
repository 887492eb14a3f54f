/*
 * ClientInfo storage keyed by string id, looked up by owning client id.
 */
using Dao.Generic;

namespace Dao
{
    public interface IClientInfoDao : IGenericDao<ClientInfo, string>
    {
        ClientInfo GetByClientId(string clientId);
    }
}

using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// Roles.
    /// </summary>
    public interface IAppRoleDao : IGenericDao<AppRole, string>
    {
    }
}

using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// Branch (vendor) settings.
    /// </summary>
    public interface IVenderCfgDao : IGenericDao<VenderCfg, string>
    {
    }
}

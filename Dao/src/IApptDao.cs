using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// Appointments.
    /// </summary>
    public interface IApptDao : IGenericDao<Appt, string>
    {
    }
}

/*
 * Client storage with lookup by patient number and a count of clients.
 */
using Dao.Generic;

namespace Dao
{
    public interface IClientDao : IGenericDao<Client, string>
    {
        Client GetByPatientNo(int patientNo);
        int getCount();
    }
}

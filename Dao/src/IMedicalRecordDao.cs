/*
 * MedicalRecord storage with lookup of one record by its apptId value.
 */
using Dao.Generic;

namespace Dao
{
    public interface IMedicalRecordDao : IGenericDao<MedicalRecord, string>
    {
        MedicalRecord findByApptId(string apptId);
    }
}

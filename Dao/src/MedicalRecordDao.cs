/*
 * Data access for medical records, with lookups by customer and by appointment.
 */
using Dao.Generic;
using NHibernate;
using NHibernate.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Dao
{
    public class MedicalRecordDao : HibernateDao<MedicalRecord, string>, IMedicalRecordDao
    {
        /// <summary>
        /// Sorted newest first by CreatedAt, which the record inherits from its tracked base type;
        /// the list is empty when nothing matches.
        /// </summary>
        public IList<MedicalRecord> findByCustId(string custId)
        {
            return CurrentSession.QueryOver<MedicalRecord>()
                .Where(x => x.CustId == custId)
                .OrderBy(x => x.CreatedAt).Desc.List();
        }

        /// <summary>
        /// Returns null when no record exists for the appointment, and throws if more than one
        /// does.
        /// </summary>
        public MedicalRecord findByApptId(string apptId)
        {
            return CurrentSession.QueryOver<MedicalRecord>().Where(x => x.ApptId == apptId).SingleOrDefault();
        }
    }
}

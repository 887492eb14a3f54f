/*
 * Client data access adding a lookup by patient number and a total client count on top of
 * HibernateDao.
 */
using System;
using Dao.Generic;
using NHibernate;
using NHibernate.Criterion;


namespace Dao
{
    ///<summary>
    ///Client database access object
    ///contactable
    ///</summary>
    public class ClientDao : HibernateDao<Client, string>, IClientDao
    {
        public Client GetByPatientNo(int patientNo)
        {
            // Returns null when no client has the number and throws when several share it.
            return CurrentSession.QueryOver<Client>().Where(p => p.PatientNo == patientNo).SingleOrDefault();
        }

        public int getCount()
        {
            var list = QuerySingleColumn("select count(c.PatientNo) from Client c",null);
            return Convert.ToInt32(list[0]);
        }
        

    }
}

using System;

using NHibernate;
using NHibernate.Criterion;
using Dao.Generic;

namespace Dao
{
    ///<summary>
    ///NHibrenate Dao class for Appts
    ///</summary>
    public class ApptDao : Generic.HibernateDao<Appt, String>, IApptDao
    {
    }
}

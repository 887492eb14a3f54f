/*
 * Empty marker interface; IGenericDao extends it, so every DAO interface carries it.
 */
using NHibernate;
using NHibernate.Criterion;

namespace Dao.Generic
{
    public interface IRepository
    {
    }
}

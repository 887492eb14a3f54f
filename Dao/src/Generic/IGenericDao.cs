using NHibernate;
using System.Collections.Generic;


namespace Dao.Generic
{
    /// <summary>
    /// Common CRUD and raw query operations for one entity type and its id type.
    /// </summary>
    public interface IGenericDao<TEntity, TId> : IRepository
    {
        TEntity Get(TId id);

        IList<TEntity> List();

        void Delete(TEntity entity);

        TId Save(TEntity entity);

        void Update(TEntity entity);

        /// <summary>
        /// Runs the statement inside the current unit of work's transaction.
        /// </summary>
        void RunQueryWithTrans(string qry);

        /// <summary>
        /// Each row comes back as an object array in select order.
        /// </summary>
        IList<object[]> QueryList(string qry, IDictionary<string, object> paras);

        /// <summary>
        /// First column only, one object per row.
        /// </summary>
        IList<object> QuerySingleColumn(string qry, IDictionary<string, object> paras);
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Event;
using NHibernate.Criterion;
using Common;

namespace Dao.Generic
{
    /// <summary>
    /// Hibernate implementation of a generic data access object.   All Hibernate
    /// DAO's should inherit from this class.</summary>
    /// <typeparam name="TEntity">The type of entity class for this Dao.</typeparam>
    /// <typeparam name="TId">The type of Id for this Dao.</typeparam>
    public abstract class HibernateDao<TEntity, TId> : IGenericDao<TEntity, TId>, IRepository where TEntity : Identifiable
    {
        protected ISession CurrentSession
        {
            // All DAOs share the session of the current unit of work, so calls join its
            // transaction.
            get { return NhUnitOfWork.Current.Session; }
        }

        ///<summary>
        /// Run update, delele etc queries 
        ///</summary>
        ///<param name="qry"></param>
        public void RunQueryWithTrans(string qry)
        {
            // The text runs as raw SQL exactly as given, with no parameters bound.
            var query = CurrentSession.CreateSQLQuery(qry);
            query.ExecuteUpdate();

        }

        ///<summary>
        /// Run a query returning rows of columns
        ///</summary>
        ///<param name="qry"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        public IList<object[]> QueryList(string qry, IDictionary<string, object> paras)
        {
            var query = CurrentSession.CreateSQLQuery(qry);
            if (paras != null)
            {
                foreach (KeyValuePair<string, object> kvp in paras)
                {
                    query.SetParameter(kvp.Key, kvp.Value);
                }
            }
            // Each row comes back as an object array ordered like the select list.
            return query.List<object[]>();
        }

        public IList<object> QuerySingleColumn(string qry, IDictionary<string, object> paras)
        {

            var query = CurrentSession.CreateSQLQuery(qry);
            if (paras != null)
            {
                foreach (KeyValuePair<string, object> kvp in paras)
                {
                    query.SetParameter(kvp.Key, kvp.Value);
                }
            }
            return query.List<object>();
        }

        /// <summary>
        /// Retrieves an entity by its Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public TEntity Get(TId id)
        {
            // A null id returns null without asking the session.
            if (id == null) return null;
            return CurrentSession.Get<TEntity>(id);
        }

        /// <summary>
        /// Get a list of all TEntity's
        /// </summary>
        public IList<TEntity> List()
        {
            return CurrentSession.CreateCriteria(typeof(TEntity)).List<TEntity>();
        }

        /// <summary>
        /// Permanently delete the entity
        /// </summary>
        public void Delete(TEntity entity)
        {
            var session = CurrentSession;
            // For a SyncObj, the entity row and its syncinfo row are removed in the same session.
            session.Delete(entity);

            if (entity is SyncObj)
            {
                var syncInfoQuery = session.CreateSQLQuery("delete from syncinfo where id=:id");
                syncInfoQuery.SetParameter<String>("id", entity.Id);
                syncInfoQuery.ExecuteUpdate();
            }
        }

        /// <summary>
        /// Permanently delete the entity in db by an ID
        /// </summary>
        /// <param name="id"></param>
        public void Delete(TId id)
        {
            if (id == null) return;
            var session = CurrentSession;
            //deleteing a proxy object causes exception
            TEntity entity = session.Get<TEntity>(id);
            if (entity == null) return;
            session.Delete(entity);

            if (entity is SyncObj)
            {
                var syncInfoQuery = session.CreateSQLQuery("delete from syncinfo where id=:id");
                syncInfoQuery.SetParameter<String>("id", entity.Id);
                syncInfoQuery.ExecuteUpdate();
            }
        }

        /// <summary>
        /// Save an entity, create a new one in database or update an existing entity.
        /// </summary>
        public TId Save(TEntity entity)
        {
            var session = CurrentSession;
            // The checksum is taken after Save so the id it hashes is the one that was stored.
            var id = (TId)session.Save(entity);

            if (entity is SyncObj)
            {
                SyncObj obj = entity as SyncObj;

                // Every synchronised record gets one syncinfo row keyed by the entity id, with a
                // UTC timestamp.
                var syncInfoQuery = session.CreateSQLQuery("insert into syncinfo (id, checksum, ts_utc,objtype) values (:id, :checksum, :tc, :objtype)");
                syncInfoQuery.SetParameter<String>("id", entity.Id);
                syncInfoQuery.SetParameter<String>("checksum", obj.getCheckSum());
                syncInfoQuery.SetParameter<DateTime>("tc", DateTime.UtcNow);
                syncInfoQuery.SetParameter<String>("objtype", obj.getObjType());
                syncInfoQuery.ExecuteUpdate();
            }
            return id;
        }

        /// <summary>
        /// Update a non-transient entity by ID
        /// </summary>
        /// <param name="entity">The entity to update.</param> 
        public void Update(TEntity entity)
        {
            var session = CurrentSession;
            // Merge copies the detached state onto the persistent instance, so the caller's object
            // stays detached.
            session.Merge(entity);
            if (entity is SyncObj)
            {
                //delete first then insert
                // If there is an existing id, update the corresponding row,
                //otherwise insert a row.
                var syncInfoQuery = session.CreateSQLQuery("delete from syncinfo where id = :id");
                syncInfoQuery.SetParameter<String>("id", entity.Id);
                syncInfoQuery.ExecuteUpdate();

                SyncObj obj = entity as SyncObj;
                syncInfoQuery = session.CreateSQLQuery("insert into syncinfo (id, checksum, ts_utc,objtype) values (:id, :checksum, :tc, :objtype)");
                syncInfoQuery.SetParameter<String>("id", entity.Id);
                syncInfoQuery.SetParameter<String>("checksum", obj.getCheckSum());
                // The timestamp is renewed on every update, even when the checksum is unchanged.
                syncInfoQuery.SetParameter<DateTime>("tc", DateTime.UtcNow);
                syncInfoQuery.SetParameter<String>("objtype", obj.getObjType());
                syncInfoQuery.ExecuteUpdate();
            }
        }

    }
}

/*
 * Pairs one session and one transaction, keeping the active instance per thread in Current.
 * BeginTransaction must run before Commit or Rollback. Both of those close the session even when
 * the transaction call throws.
 */
using System;
using NHibernate;

namespace Dao.Generic
{
    public class NhUnitOfWork : IUnitOfWork
    {
        /// <summary>
        /// ThreadStatic gives each thread its own Current, which starts as null on every thread.
        /// </summary>
        [ThreadStatic]
        private static NhUnitOfWork _current;

        private readonly ISessionFactory _sessionFactory;
        
        private ITransaction _transaction;
        
        public static NhUnitOfWork Current
        {
            get
            {
                return _current;
            }
        
            set
            {
                _current = value;
            }
        }
        
        public ISession Session { get; private set; }

        public NhUnitOfWork(ISessionFactory sessionFactory)
        {
            _sessionFactory = sessionFactory;
        }

        public void BeginTransaction()
        {
            // A new session is opened on each call, so calling this twice replaces Session without
            // closing the earlier one.
            Session = _sessionFactory.OpenSession();
            _transaction = Session.BeginTransaction();
        }

        public void Commit()
        {
            try
            {
                _transaction.Commit();
            }
            finally
            {
                Session.Close();
            }
        }

        public void Rollback()
        {
            try
            {
                _transaction.Rollback();
            }
            finally
            {
                Session.Close();
            }
        }
    }
}

/*
 * Wraps intercepted calls in an NHibernate unit of work. When no unit of work is active on this
 * thread and the target method either carries UnitOfWorkAttribute or is declared on an IRepository
 * type, it opens a session and transaction, runs the call and commits. If the call fails, it rolls
 * back and rethrows. Calls made inside that call find Current already set and run in the same
 * transaction. Current is cleared afterwards, and every intercepted call first writes a line to
 * the console.
 */
using System;
using System.Reflection;
using Castle.DynamicProxy;
using Dao.Generic;
using NHibernate;

namespace Dao.Dependency
{
    public class NhUnitOfWorkInterceptor : Castle.DynamicProxy.IInterceptor
    {
        private readonly ISessionFactory _sessionFactory;

        public NhUnitOfWorkInterceptor(ISessionFactory sessionFactory)
        {
            _sessionFactory = sessionFactory;
        }

        public void Intercept(IInvocation invocation)
        {
        	Console.Out.WriteLine("Intercepting... ");
            // Proceeds without a new unit of work when an outer one is already active on this
            // thread, so only the outermost call commits, or when the target needs no database.
            if (NhUnitOfWork.Current != null || !RequiresDbConnection(invocation.MethodInvocationTarget))
            {
                invocation.Proceed();
                return;
            }

            try
            {
                // Current is set before Proceed so code run by the invocation sees this unit of
                // work and its Session.
                NhUnitOfWork.Current = new NhUnitOfWork(_sessionFactory);
                NhUnitOfWork.Current.BeginTransaction();

                try
                {
                    invocation.Proceed();
                    NhUnitOfWork.Current.Commit();
                }
                catch
                {
                    // Errors from Rollback are swallowed so that throw rethrows the original
                    // exception from Proceed or Commit.
                    try
                    {
	                    NhUnitOfWork.Current.Rollback();
                    }
                    catch
                    {
                    }
                    throw;
                }
            }
            finally
            {
                // Cleared in finally even when Commit or Rollback throws, so the next call on this
                // thread starts a fresh unit of work.
                NhUnitOfWork.Current = null;
            }
        }


        /// <summary>
        /// MethodInvocationTarget is the target class's method, so the attribute check, which
        /// includes inherited attributes, and the IRepository check on its declaring type both
        /// apply to the implementation.
        /// </summary>
        private static bool RequiresDbConnection(MethodInfo methodInfo)
        {
            if (UnitOfWorkHelper.HasUnitOfWorkAttribute(methodInfo))
            {
                return true;
            }

            if (UnitOfWorkHelper.IsRepositoryMethod(methodInfo))
            {
                return true;
            }

            return false;
        }
    }
}

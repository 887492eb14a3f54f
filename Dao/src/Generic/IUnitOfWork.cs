/*
 * Transaction boundary contract: begin a transaction, then commit or roll back.
 */
namespace Dao.Generic
{
    public interface IUnitOfWork
    {
        void BeginTransaction();
        void Commit();
        void Rollback();
    }
}

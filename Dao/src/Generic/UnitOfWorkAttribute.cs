using System;

namespace Dao.Generic
{
    /// <summary>
    /// Used to define Unit of Work boundaries.
    /// Every method of a repository (that inherits <see cref="IRepository"/>) is
    /// transactional by default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class UnitOfWorkAttribute : Attribute
    {

    }
}

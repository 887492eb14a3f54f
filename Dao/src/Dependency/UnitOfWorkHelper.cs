using System;
using System.Reflection;
using Dao.Generic;

namespace Dao.Dependency
{

    /// <summary>
    /// This class is used to simplify getting some information needed to manage unit of works.
    /// (for AOP-like work)
    /// </summary>
    public static class UnitOfWorkHelper
    {
        public static bool IsRepositoryMethod(MethodInfo methodInfo)
        {
            // Uses the declaring type, so an inherited method counts only if the class that
            // declares it is a repository.
            return IsRepositoryClass(methodInfo.DeclaringType);
        }

        public static bool IsRepositoryClass(Type type)
        {
            return typeof(IRepository).IsAssignableFrom(type);
        }

        /// <summary>
        /// Checks if given method is marked to indicate that it is tranactional.
        /// </summary>
        /// <param name="methodInfo">Method information to check.</param>
        public static bool HasUnitOfWorkAttribute(MethodInfo methodInfo)
        {
            // The true argument also matches the attribute when it is inherited from an overridden
            // method.
            return methodInfo.IsDefined(typeof(UnitOfWorkAttribute), true);
        }
    }
}

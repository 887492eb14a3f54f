/*
 * Data access for category nodes, adding a lookup of a parentless node by name on top of the
 * generic base.
 */
using Common.Util;
using Dao.Generic;
using NHibernate;
using System;
using System.Linq;

namespace Dao
{
    public class CatItemDao : HibernateDao<CatItem, string>, ICatItemDao
    {
        /// <summary>
        /// Returns null when nothing matches; SingleOrDefault throws if several parentless nodes
        /// share the name.
        /// </summary>
        public CatItem getRootNode(String name)
        {
            return CurrentSession.QueryOver<CatItem>()
                .Where(p => p.Name == name).And(p => p.ParentId == null).SingleOrDefault();
        }
    }
}

// Stand-in for LiteDB v3's API (namespace LiteDBv3), used because LiteDB v3 is not served;
// the work is handed on to the served LiteDB 5.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace LiteDBv3
{
    /// <summary>
    /// A typed collection of one data file. Find and FindAll return their documents already read,
    /// since callers write to the collection while they go through the results, and a shared-mode
    /// LiteDB 5 query does not survive a write made during it.
    /// </summary>
    public class LiteCollection<T>
    {
        private readonly LiteDB.ILiteCollection<T> col;

        internal LiteCollection(LiteDB.ILiteCollection<T> col)
        {
            this.col = col;
        }

        public BsonValue Insert(T document)
        {
            return new BsonValue(col.Insert(document));
        }

        public bool Update(T document)
        {
            return col.Update(document);
        }

        public bool Delete(BsonValue id)
        {
            return col.Delete(id.Value);
        }

        public int Delete(Expression<Func<T, bool>> predicate)
        {
            return col.DeleteMany(predicate);
        }

        public T FindById(BsonValue id)
        {
            return col.FindById(id.Value);
        }

        public IEnumerable<T> Find(Expression<Func<T, bool>> predicate, int skip = 0, int limit = int.MaxValue)
        {
            return col.Find(predicate, skip, limit).ToList();
        }

        public IEnumerable<T> FindAll()
        {
            return col.FindAll().ToList();
        }
    }
}

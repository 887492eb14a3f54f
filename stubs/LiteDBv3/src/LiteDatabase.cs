// Stand-in for LiteDB v3's API (namespace LiteDBv3), used because LiteDB v3 is not served;
// the work is handed on to the served LiteDB 5.
using System;

namespace LiteDBv3
{
    /// <summary>
    /// One open data file: its typed collections and its file storage. The file is opened in
    /// LiteDB 5's shared mode, so several threads of the process may open it at once, as the
    /// callers do (LiteDB 5's direct mode refuses a second open of the same file). Without a
    /// given mapper each database gets its own: LiteDB 5.0.21's shared BsonMapper.Global can be
    /// left broken for a type when two threads first map that type at the same time.
    /// </summary>
    public class LiteDatabase : IDisposable
    {
        private readonly LiteDB.LiteDatabase db;

        public LiteDatabase(string connectionString)
            : this(connectionString, null)
        {
        }

        public LiteDatabase(string connectionString, LiteDB.BsonMapper mapper)
        {
            var cs = new LiteDB.ConnectionString(connectionString) { Connection = LiteDB.ConnectionType.Shared };
            db = new LiteDB.LiteDatabase(cs, mapper ?? new LiteDB.BsonMapper());
        }

        public LiteStorage FileStorage
        {
            get { return new LiteStorage(db.FileStorage); }
        }

        public LiteCollection<T> GetCollection<T>(string name)
        {
            return new LiteCollection<T>(db.GetCollection<T>(name));
        }

        public void Dispose()
        {
            db.Dispose();
        }
    }
}

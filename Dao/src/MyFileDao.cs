using System.Collections.Generic;
using Dao.Generic;
using NHibernate;

namespace Dao
{
    public class MyFileDao : HibernateDao<MyFile, string>, IMyFileDao
    {
        /// <summary>
        /// The owner of a file is the client it belongs to.
        /// </summary>
        public IList<MyFile> ListByOwner(string ownerId)
        {
            return CurrentSession.QueryOver<MyFile>().Where(p => p.ClientId == ownerId).List();
        }
    }
}

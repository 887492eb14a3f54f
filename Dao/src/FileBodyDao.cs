using Dao.Generic;
using NHibernate;

namespace Dao
{
    public class FileBodyDao : HibernateDao<FileBody, string>, IFileBodyDao
    {
        /// <summary>
        /// A file has at most one body; null when it has none.
        /// </summary>
        public FileBody findByFileId(string fileId)
        {
            return CurrentSession.QueryOver<FileBody>().Where(p => p.FileId == fileId).SingleOrDefault();
        }
    }
}

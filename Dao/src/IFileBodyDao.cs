/*
 * FileBody storage with lookup of a body by its file id.
 */
using Dao.Generic;

namespace Dao
{
    public  interface IFileBodyDao : IGenericDao<FileBody, string>
    {
        FileBody findByFileId(string fileId);
    }
}

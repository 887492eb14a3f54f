/*
 * MyFile storage with a query listing the files that belong to an owner id.
 */
using System.Collections.Generic;
using Dao.Generic;

namespace Dao
{
    public interface IMyFileDao : IGenericDao<MyFile, string>
    {
        IList<MyFile> ListByOwner(string ownerId);
    }
}

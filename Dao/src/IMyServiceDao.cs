/*
 * MyService storage that adds a full listing ordered by name.
 */
using Dao.Generic;
using System.Collections.Generic;

namespace Dao
{
    public  interface IMyServiceDao : IGenericDao<MyService, string>
    {
        IList<MyService> ListByName();  
    }
}

/*
 * DyField storage that lists or removes every field belonging to a model name.
 */
using System.Collections.Generic;
using Dao.Generic;

namespace Dao
{
    public interface IDyFieldDao : IGenericDao<DyField, string>
    {
        IList<DyField> ListByModelName(string modelName);
        void RemoveByModelName(string modelName);
    }
}

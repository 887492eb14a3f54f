/*
 * Data access for dynamic field definitions, listing and bulk-deleting the fields of one model.
 */
using Dao.Generic;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dao
{
    public class DyFieldDao : HibernateDao<DyField, String>, IDyFieldDao
    {
        public IList<DyField> ListByModelName(String modelName)
        {
            return CurrentSession.QueryOver<DyField>().Where(p => p.ModelName == modelName).OrderBy(p => p.Name).Desc.List();
        }

        public void RemoveByModelName(String modelName)
        {
            // Runs raw SQL directly against the DyField table, deleting every row with that model
            // name in one statement; DyField objects already loaded in the session are not removed
            // from it.
            IQuery query = CurrentSession.CreateSQLQuery("delete from DyField where ModelName = :modelName");
            query.SetParameter("modelName", modelName);
            query.ExecuteUpdate();
        }
    }
}

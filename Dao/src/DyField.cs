/*
 * Defines one dynamic field for a named model: the model name it belongs to, a display label and a
 * field name. The matching data access class lists and deletes fields grouped by model name.
 */
using Dao.Generic;
using NHibernate;
using System;

namespace Dao
{
    public class DyField : Identifiable
    {
        private String _modelName;
        private String _label;
        private String _name;

        public virtual String ModelName
        {
            get { return _modelName; }
            set { _modelName = value; }
        }

        public virtual String Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public virtual String Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}

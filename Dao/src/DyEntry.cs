/*
 * Stores one value of a dynamically defined field for one instance: the field id, the instance id
 * and the value itself. Every value is kept as a string, whatever it holds.
 */
using Dao.Generic;
using NHibernate;
using System;

namespace Dao
{
    public class DyEntry : Identifiable
    {
        private String _fieldId;
        private String _instanceId;
        private String _fieldValue;

        public virtual String FieldId
        {
            get { return _fieldId; }
            set { _fieldId = value; }
        }

        public virtual String InstanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }

        public virtual String FieldValue
        {
            get { return _fieldValue; }
            set { _fieldValue = value; }
        }
    }
}

// Stand-in for Nancy 1.x (dynamic query/form values), written because Nancy is not served.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Dynamic;
using System.Globalization;

namespace Nancy
{
    /// <summary>Fields by name, read as d.name or d["name"]; a missing field gives a value without HasValue.</summary>
    public class DynamicDictionary : DynamicObject
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal DynamicDictionary(NameValueCollection fields)
        {
            if (fields == null) return;
            foreach (string key in fields.AllKeys)
            {
                if (key != null) values[key] = fields[key];
            }
        }

        public dynamic this[string name]
        {
            get
            {
                string value;
                return new DynamicDictionaryValue(values.TryGetValue(name, out value) ? value : null);
            }
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = this[binder.Name];
            return true;
        }

        public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
        {
            result = this[Convert.ToString(indexes[0], CultureInfo.InvariantCulture)];
            return true;
        }
    }

    public class DynamicDictionaryValue : DynamicObject
    {
        private readonly string value;

        internal DynamicDictionaryValue(string value)
        {
            this.value = value;
        }

        public bool HasValue
        {
            get { return value != null; }
        }

        public override string ToString()
        {
            return value;
        }

        /// <summary>Converts to string; a missing value gives null.</summary>
        public override bool TryConvert(ConvertBinder binder, out object result)
        {
            result = value;
            // Only a string target succeeds in this stub; Nancy's DynamicDictionaryValue also
            // converts to int, bool, Guid, DateTime and other types, so such casts fail here.
            return binder.Type == typeof(string);
        }
    }
}

using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace AppEvent
{
    /// <summary>
    /// Lets a BinaryFormatter build only what events and results are made of: the types of the
    /// suite's own assemblies (and of any assembly given), plain values, arrays and the generic
    /// collections of these. Any other type in the payload fails the deserialization.
    /// </summary>
    public class PayloadBinder : SerializationBinder
    {
        private readonly Assembly[] own;

        public PayloadBinder(params Assembly[] more)
        {
            own = new[] { typeof(PayloadBinder).Assembly, typeof(Dto.ApptItem).Assembly, typeof(Common.Util.ShortGuid).Assembly }.Concat(more).ToArray();
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, true);
            if (!Allowed(type))
                throw new SerializationException("Type not allowed in a payload: " + type);
            return type;
        }

        private bool Allowed(Type type)
        {
            if (type.IsArray)
                return Allowed(type.GetElementType());
            if (typeof(Delegate).IsAssignableFrom(type) || (type.IsGenericType && !type.GetGenericArguments().All(Allowed)))
                return false;
            return own.Contains(type.Assembly) || type.IsPrimitive || type.IsEnum || type == typeof(object) || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)
                || type.Namespace == "System.Collections.Generic" || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>));
        }
    }
}

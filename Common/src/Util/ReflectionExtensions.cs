using System;
using System.Reflection;

namespace Common.Util
{
    /// <summary>Copies public properties between objects by name where the types are assignable.</summary>
    public static class ReflectionExtensions
    {
        /// <summary>A new T holding the same-named properties of from; default(T) when from is null.</summary>
        public static T TranslateTo<T>(this object from)
        {
            if (from == null) return default(T);
            return Activator.CreateInstance<T>().PopulateWith(from);
        }

        /// <summary>Sets each writable property of to from the readable same-named property of from.</summary>
        public static To PopulateWith<To, From>(this To to, From from)
        {
            if (to == null || from == null) return to;
            foreach (PropertyInfo tp in to.GetType().GetProperties())
            {
                if (tp.GetSetMethod() == null || tp.GetIndexParameters().Length > 0) continue;
                PropertyInfo fp = FindReadable(from.GetType(), tp);
                if (fp != null) tp.SetValue(to, fp.GetValue(from, null), null);
            }
            return to;
        }

        private static PropertyInfo FindReadable(Type type, PropertyInfo target)
        {
            foreach (PropertyInfo p in type.GetProperties())
                if (p.Name == target.Name && p.GetGetMethod() != null && p.GetIndexParameters().Length == 0
                    && target.PropertyType.IsAssignableFrom(p.PropertyType))
                    return p;
            return null;
        }
    }
}

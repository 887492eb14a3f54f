/*
 * Maps an enum type T to a string column for NHibernate. Reading parses the stored text back into
 * an enum member by name, ignoring case. Writing stores the member's name, or DBNull when the
 * value is null.
 */
using Common;
using NHibernate;
using NHibernate.Type;
using System;
using System.Data;

namespace Dao.Generic
{
    public class DescribedEnumStringType<T> : EnumStringType where T : struct
    {
        public DescribedEnumStringType() : base(typeof(T)) { }

        public override object GetInstance(object code)
        {
            try
            {
                // A non-string code becomes null through the as cast. Enum.Parse then throws
                // ArgumentNullException, which derives from ArgumentException. An unmatched name
                // also throws ArgumentException, so both cases surface as a HibernateException
                // naming the value and the enum type.
                return FromString(code as string);
            }
            catch (ArgumentException anOutOfRangeException)
            {
                throw new HibernateException("Can't Parse " + code + " as [" + typeof(T) + "]", anOutOfRangeException);
            }
        }

        public override object GetValue(object code)
        {
            return GetDescriptionOf((T)code);
        }

        public override void Set(System.Data.Common.DbCommand cmd, object value, int index, NHibernate.Engine.ISessionImplementor session)
        {
            IDataParameter aDataParameter = (IDataParameter)cmd.Parameters[index];

            if (value == null)
            {
                aDataParameter.Value = DBNull.Value;
            }
            else
            {
                aDataParameter.Value = GetDescriptionOf((T)value);
            }
        }

        private static object FromString(string value)
        {
            // The final true argument makes matching case-insensitive, so text differing from a
            // member name only in letter case still parses to that member.
            return Enum.Parse(typeof(T), value, true);
        }

        private static string GetDescriptionOf(T value)
        {
            // The stored text is whatever ToString gives for the enum value, normally the member
            // name.
            return value.ToString();
        }
    }
}

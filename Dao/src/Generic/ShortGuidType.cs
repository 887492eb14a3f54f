/*
 * Lets NHibernate use ShortGuid values as identifiers and column values. ShortGuidGenerator
 * supplies a new ShortGuid for each entity, either directly or as an already completed task.
 * ShortGuidType maps ShortGuid to a Guid SQL type. On reads it accepts a native Guid, a byte array
 * or text and wraps the result in a ShortGuid. On writes it sends either the Guid's bytes or the
 * Guid itself, depending on the parameter's DbType. It also parses strings and renders values as
 * quoted SQL literals.
 */
using System;
using System.Data;
using System.Data.Common;
using Common.Util;
using NHibernate.Engine;
using NHibernate.Id;
using NHibernate.SqlTypes;
using NHibernate.Type;

namespace Dao.Generic
{
    internal class ShortGuidGenerator : IIdentifierGenerator
    {
        public object Generate(ISessionImplementor session,
                    object obj)
        {
            return ShortGuid.NewGuid();
        }

        /// <summary>
        /// Generation does no I/O, so the async form wraps the synchronous result in a completed
        /// task.
        /// </summary>
        public System.Threading.Tasks.Task<object> GenerateAsync(ISessionImplementor session, object obj, System.Threading.CancellationToken cancellationToken)
        {
            return System.Threading.Tasks.Task.FromResult(Generate(session, obj));
        }
    }

    [Serializable]
    public class ShortGuidType : PrimitiveType, IDiscriminatorType
    {
        /// <summary>
        /// Declares the SQL type as Guid; the dialect decides the actual column type.
        /// </summary>
        public ShortGuidType()
            : base(SqlTypeFactory.Guid)
        { }

        public override object Get(DbDataReader rs, int index, ISessionImplementor session)
        {
            // The column shape depends on the driver; this branch covers readers that report a
            // native Guid field.
            if (rs.GetFieldType(index) == typeof(Guid))
            {
                return new ShortGuid(rs.GetGuid(index));
            }
            else if (rs.GetFieldType(index) == typeof(byte[]))
            {
                // The Guid byte constructor is the counterpart of ToByteArray in Set, so values
                // written as binary read back unchanged.
                return new ShortGuid(new Guid((byte[])rs[index]));
            }
            else
                return new ShortGuid(new Guid(Convert.ToString(rs[index])));
        }

        public override object Get(DbDataReader rs, string name, ISessionImplementor session)
        {
            // Resolves the name to an ordinal and reuses the index overload, so both lookups share
            // one conversion.
            return Get(rs, rs.GetOrdinal(name), session);
        }

        public override Type ReturnedClass
        {
            get { return typeof(ShortGuid); }
        }

        /// <summary>
        /// Binary columns need the byte form; any other parameter type receives the Guid.
        /// </summary>
        public override void Set(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            // Set expects value to be a non-null ShortGuid; the cast throws otherwise.
            var parameter = (IDataParameter)cmd.Parameters[index];
            //Check whether it's a binary type or something else...
            parameter.Value = (parameter.DbType == DbType.Binary ? ((ShortGuid)value).Guid.ToByteArray() : (object)((ShortGuid)value).Guid);
        }

        public override string Name
        {
            get { return "ShortGuid"; }
        }

        public override object FromStringValue(string xml)
        {
            return new ShortGuid(new Guid(xml));
        }

        public object StringToObject(string xml)
        {
            // Null or empty text yields null instead of reaching the Guid constructor.
            return (string.IsNullOrEmpty(xml) ? null : FromStringValue(xml));
        }

        public override System.Type PrimitiveClass
        {
            get { return typeof(ShortGuid); }
        }

        public override object DefaultValue
        {
            get { return ShortGuid.Empty; }
        }

        public override string ObjectToSQLString(object value, NHibernate.Dialect.Dialect dialect)
        {
            // The literal text inside the quotes comes from ShortGuid's ToString.
            return "'" + value + "'";
        }

    }
}

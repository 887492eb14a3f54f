/*
 * Key-value setting entity whose Id comes from Identifiable, while lookups go by Key.
 */
using Common.Util;
using NHibernate.Metadata;
using NHibernate;
using NHibernate.Cfg;

namespace Dao
{
    public class AppSetting : Dao.Generic.Identifiable
    {
        public virtual string Key { get; set; }
        public virtual string Value { get; set; }
    }
}

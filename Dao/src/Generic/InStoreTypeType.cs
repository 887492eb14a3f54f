/*
 * Binds the generic enum-to-string mapping to InStoreType under two type names, so both read and
 * write that enum by member name.
 */
using Common;
using NHibernate;
using NHibernate.Type;

namespace Dao.Generic
{
    public class InStoreTypeType : DescribedEnumStringType<InStoreType>
    {
        public InStoreTypeType() : base() { }
    }

    public class ItemConvertorTypeType : DescribedEnumStringType<InStoreType>
    {
        public ItemConvertorTypeType() : base() { }
    }
}

/*
 * Binds the enum-to-string mapping to ItemConvertAction for use in NHibernate mappings.
 */
using Common;

namespace Dao.Generic
{
    public class ItemConvertActionType : DescribedEnumStringType<ItemConvertAction>
    {
        public ItemConvertActionType()
            : base()
        { }
    }
}

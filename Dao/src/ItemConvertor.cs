/*
 * Holds one conversion rule for a product: a factor or formula, a store type and action, a
 * reference, a validity window and a message.
 */
using System;
using Dao.Generic;

namespace Dao
{
    using System;
    using Common;
#pragma warning disable CS1591
    public class ItemConvertor : Trackable
    {
        public virtual string ProdId { get; set; }
        public virtual decimal Convert { get; set; }
        public virtual string Formula { get; set; }
        public virtual InStoreType ConvertType { get; set; }
        public virtual ItemConvertAction Action { get; set; }
        public virtual string Ref { get; set; }
        /// <summary>
        /// Nullable, so either end of the validity window can be left unset.
        /// </summary>
        public virtual DateTime? StartDate { get; set; }
        public virtual DateTime? EndDate { get; set; }
        public virtual string Msg { get; set; }

    }
}

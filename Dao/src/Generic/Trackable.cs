using System;

namespace Dao.Generic
{
    /// <summary>
    /// An implementation of Identifiable for automatically tracking object 
    /// entry details.</summary>
    public abstract class Trackable : Identifiable
    {
        /// <summary>
        /// Audit fields. They are null until set, because nothing here fills them in automatically.
        /// </summary>
        public virtual string CreatedBy { get; set; }
        public virtual DateTime? CreatedAt { get; set; }
        public virtual string UpdatedBy { get; set; }
        public virtual DateTime? UpdatedAt { get; set; }
    }
}

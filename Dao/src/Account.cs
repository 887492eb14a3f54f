/*
 * Persistable account entity with a login name, salt and password fields, last login time, active
 * flag, permissions text, source IP and vendor id; it inherits Id and audit fields from Trackable,
 * and its members are virtual so NHibernate can proxy them.
 */
using System;

namespace Dao
{
    /// <summary>
    /// Account maps table to class.</summary>
    public class Account : Generic.Trackable
    {
        public virtual String Name { get; set; }
        public virtual String PassSalt { get; set; }
        public virtual String Pass { get; set; }
        public virtual DateTime? LastLogin { get; set; }
        public virtual String RefId { get; set; } //refering to Provider if computer
        public virtual Boolean IsActive { get; set; }
        public virtual String Permissions { get; set; }
        public virtual String SourceIp { get; set; }
        public virtual String VenderId { get; set; }
    }
}

/*
 * Persistable role entity with name, permissions text, active flag and description, plus inherited
 * Id and audit fields.
 */
using System;

namespace Dao
{
    public class AppRole : Generic.Trackable
    {
        public virtual string Name { get; set; }
        public virtual string Permissions { get; set; }
        public virtual Boolean IsActive { get; set; }
        public virtual string Description { get; set; }
    }
}

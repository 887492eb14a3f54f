using Common.Util;

namespace Dao.Generic
{
    /// <summary>
    /// An identifiable object must always have an ID.</summary>
    public abstract class Identifiable
    {
        public Identifiable()
        {
            // Every new instance gets a fresh id here, so a new entity is never left without one.
            Id = (string)ShortGuid.NewGuid();
        }

        public virtual string Id { get; set; }
    }
}

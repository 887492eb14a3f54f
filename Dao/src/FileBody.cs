using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// The stored bytes of one file, kept apart from its MyFile record.
    /// </summary>
    public class FileBody : Identifiable
    {
        public virtual string FileId { get; set; }
        public virtual byte[] BodyData { get; set; }
    }
}

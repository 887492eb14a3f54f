/*
 * Persisted file metadata tied to a client (name, extension and size), plus the members inherited
 * from Trackable.
 */
using Dao.Generic;

namespace Dao
{
    public class MyFile : Trackable
    {
        public virtual string ClientId
        {
            get; set;
        }
        public virtual string FileName
        {
            get; set;
        }
        public virtual string FileExt
        {
            get; set;
        }

        public virtual int FileSize
        {
            get; set;
        }

    }
}

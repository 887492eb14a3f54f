// Stand-in for LiteDB v3's API (namespace LiteDBv3), used because LiteDB v3 is not served;
// the work is handed on to the served LiteDB 5.
using System.IO;

namespace LiteDBv3
{
    /// <summary>The file storage of one data file, files keyed by a string id.</summary>
    public class LiteStorage
    {
        private readonly LiteDB.ILiteStorage<string> storage;

        internal LiteStorage(LiteDB.ILiteStorage<string> storage)
        {
            this.storage = storage;
        }

        public LiteFileInfo Upload(string id, string filename, Stream stream)
        {
            return new LiteFileInfo(storage.Upload(id, filename, stream));
        }

        public LiteFileInfo FindById(string id)
        {
            var file = storage.FindById(id);
            return file == null ? null : new LiteFileInfo(file);
        }

        public bool Delete(string id)
        {
            return storage.Delete(id);
        }
    }

    /// <summary>One stored file.</summary>
    public class LiteFileInfo
    {
        private readonly LiteDB.LiteFileInfo<string> file;

        internal LiteFileInfo(LiteDB.LiteFileInfo<string> file)
        {
            this.file = file;
        }

        public Stream OpenRead()
        {
            return file.OpenRead();
        }
    }
}

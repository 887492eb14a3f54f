/*
 * Metadata for a stored file: the owning client, the name and extension, the creation time and the
 * size in bytes. SizeKb gives a rough size label for display.
 */
using System;

namespace Dto
{
    [Serializable]
    public class MyFileDto : IdentifiableDto
    {
        private String _clientId;
        private String _fileName;
        private String _fileExt;
        private DateTime _createdAt;
        /// <summary>
        /// Held as an int, so it can only hold sizes up to int.MaxValue bytes.
        /// </summary>
        private int _fileSize;

        public String ClientId
        {
            set { this._clientId = value; }
            get { return this._clientId; }
        }

        public String FileName
        {
            set { this._fileName = value; }
            get { return this._fileName; }
        }

        public String FileExt
        {
            set { this._fileExt = value; }
            get { return this._fileExt; }
        }

        public DateTime CreatedAt
        {
            set { this._createdAt = value; }
            get { return this._createdAt; }
        }

        public int FileSize
        {
            set { this._fileSize = value; }
            get { return this._fileSize;}
        }

        /// <summary>
        /// Integer division by 1000 truncates toward zero. 2,999 bytes shows as "2 Kb", anything
        /// under 1000 shows as "0 Kb", and the divisor is 1000, not 1024.
        /// </summary>
        public String SizeKb
        {
            get
            {
                return FileSize / 1000 + " Kb";
            }
        }
    }
}

/*
 * Persistent service record that also takes part in synchronization. It serializes itself to JSON
 * with Json.NET, derives a checksum by hashing that JSON through GetSHA1Hash, and reports
 * HRM_SERVICE as its sync object type. Any change to a serialized property therefore changes the
 * checksum.
 */
using Common;
using Common.Util;
using Dao.Generic;
using Newtonsoft.Json;

namespace Dao
{
    public class MyService : Identifiable, SyncObj
    {
        public virtual string Name
        {
            get;
            set;
        }

        public virtual string Code
        {
            get;
            set;
        }

        public virtual string Barcode
        {
            get;
            set;
        }

        public virtual decimal Fee
        {
            get;
            set;
        }

        public virtual int  Duration
        {
            get;set;
        }

        public virtual bool IsActive
        {
            get; set;
        }

        public virtual string Description
        {
            get; set;
        }

        public virtual string Taxs
        {
            get; set;
        }

        public virtual string toJson()
        {
            return JsonConvert.SerializeObject(this);

        }

        public virtual string getCheckSum()
        {
            // The checksum depends only on the serialized JSON, so records with equal serialized
            // values give equal checksums.
            return toJson().GetSHA1Hash();
        }

        public virtual string getObjType()
        {
            return SyncObjType.HRM_SERVICE.ToString();
        }
    }

}

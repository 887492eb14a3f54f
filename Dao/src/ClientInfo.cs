/*
 * Part of a client-info entity that acts as a SyncObj, giving its JSON form, a hash of that JSON
 * as checksum, and its sync type.
 */
using Common;
using Common.Util;
using Newtonsoft.Json;

namespace Dao
{
    public partial class ClientInfo : Generic.Identifiable, SyncObj
    {
        public virtual string ReferedBy { get; set; }
        public virtual string SecResourceId { get; set; }
        public virtual string VenderId { get; set; }

        public string toJson() { return JsonConvert.SerializeObject(this); }
        public string getCheckSum() { return toJson().GetSHA1Hash(); }
        public string getObjType() { return SyncObjType.CLIINFO.ToString(); }
    }
}

/*
 * Appointment entity holding client, resource, service, fee, time span, close time, status and
 * notes. It is also a SyncObj: it serializes itself to JSON, hashes that JSON into a checksum and
 * reports its sync type, and HibernateDao Save and Update write these values to the syncinfo
 * table.
 */
using System;
using Common;
using Newtonsoft.Json;
using Common.Util;

namespace Dao
{
    /// <summary>
    ///INSERT INTO APPT(APPTNO, CLIENTID, RESOURCEID, STARTTIME, ENDTIME, SERVICENAME, SERVICEID, FEE, CLOSEAT, STATUS, REMARK, SUMMARY) VALUES (0, 'A1', '0', '重复', '2012-08-24T11:00:00+08:00', '2012-08-24T11:35:00+08:00', '重复', '0', 0.00, null, 0, '1', '1');
    ///</summary>
    public class Appt : Generic.Trackable, SyncObj
    {
        public Appt()
        {
            // New appointments start as NEW.
            Status = ApptStatus.NEW;
        }
        public virtual Int32 ApptNo { get; set; }
        public virtual string ClientId { get; set; }
        public virtual string ResourceId { get; set; }
        public virtual string ServiceId { get; set; }
        public virtual string ServiceName { get; set; }
        public virtual decimal Fee { get; set; }
        public virtual DateTime StartTime { get; set; }
        public virtual DateTime EndTime { get; set; }
        public virtual DateTime? CloseAt { get; set; }
        public virtual ApptStatus Status { get; set; }
        public virtual string Remark { get; set; }
        public virtual string Summary { get; set; }
        public virtual string SecResourceId { get; set; }
        public virtual String VenderId { get; set; }

        public virtual string toJson() { return JsonConvert.SerializeObject(this); }
        /// <summary>
        /// A change to any serialized property, including the inherited Id and audit fields,
        /// changes this checksum.
        /// </summary>
        public virtual string getCheckSum() { return toJson().GetSHA1Hash(); }
        public virtual string getObjType() { return SyncObjType.APPT.ToString(); }

    }
}

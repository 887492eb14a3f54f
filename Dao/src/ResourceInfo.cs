/*
 * Persistent resource record holding name, rate, title, contact and ordering fields, which also
 * takes part in synchronization. It serializes itself to JSON, hashes that JSON into a checksum,
 * and reports HRM_RESOURCE as its sync object type.
 */
using Common;
using Common.Util;
using Dao.Generic;
using Newtonsoft.Json;

namespace Dao
{
    public class ResourceInfo : Identifiable, SyncObj
    {
        public virtual int ResourceNo
        {
            get;
            set;
        }

        public virtual string FirstName
        {
            get;
            set;
        }

        public virtual string LastName
        {
            get;
            set;
        }

        public virtual int HourRate
        {
            get;
            set;
        }

        public virtual string RateType
        {
            get;
            set;
        }

        public virtual string Title
        {
            get;
            set;
        }

        public virtual bool IsActive
        {
            get;
            set;
        }

        public virtual string Extra
        {
            get; set;
        }

        public virtual string Email
        {
            get;
            set;
        } 

        /// <summary>
        /// New instances start at 0 unless the mapping or the caller sets another value.
        /// </summary>
        public virtual int DisplayOrder
        {
            get;
            set;
        } = 0;

        public virtual string VenderId
        {
            get; set;
        }


        public virtual string toJson()
        {
            // Json.NET serializes all public properties, inherited ones included, so every field
            // feeds the checksum.
            return JsonConvert.SerializeObject(this); 
        }

        public virtual string getCheckSum()
        {
            return toJson().GetSHA1Hash(); 
        }

        /// <summary>
        /// This type tag sets resources apart from services, which report HRM_SERVICE.
        /// </summary>
        public virtual string getObjType()
        {
            return SyncObjType.HRM_RESOURCE.ToString();
        }
    }
}

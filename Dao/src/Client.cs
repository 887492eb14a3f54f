using System;
using Common;
using Newtonsoft.Json;
using Common.Util;
using Newtonsoft.Json.Converters;

namespace Dao
{
    /// <summary>
    ///INSERT INTO CLIENT(PATIENTNO, FILENO, LABEL, FIRSTNAME, LASTNAME, GENDER, ADRS, CITY, PROVINCE, COUNTRY, POSTCODE, HOMEPHONE, WORKPHONE, CELLPHONE, EMAIL, ISACTIVE, OTHER) VALUES(6, '03a', '来源', '测试6', '测试6', 1, '2', '3', '4', '5', '5', '6', '7', '8', '9', TRUE, '10');
    ///2012-08-14 14:58:52.751 [DEBUG] -  INSERT INTO CLIENT(PATIENTNO, FILENO, LABEL, FIRSTNAME, LASTNAME, GENDER, ADRS, CITY, PROVINCE, COUNTRY, POSTCODE, HOMEPHONE, WORKPHONE, CELLPHONE, EMAIL, ISACTIVE, OTHER) VALUES(7, '03a', '来源', '测试7', '测试7', 1, '2', '3', '4', '5', '5', '6', '7', '8', '9', TRUE, '10')
    ///</summary>
    public class Client : Person, SyncObj
    {
        public virtual Int32 PatientNo { get; set; }
        public virtual String FileNo { get; set; }
        public virtual String Label { get; set; }
        public virtual String Adrs { get; set; }
        public virtual String City { get; set; }
        public virtual String Province { get; set; }
        public virtual String Country { get; set; }
        public virtual String PostCode { get; set; }
        public virtual String HomePhone { get; set; }
        public virtual String WorkPhone { get; set; }
        public virtual String CellPhone { get; set; }
        public virtual String Email { get; set; }
        public virtual Boolean IsActive { get; set; }
        public virtual String Other { get; set; }
        public virtual String Notes { get; set; }
        ///<summary>
        ///referred who provicer or customer
        ///</summary>
        public virtual String ReferredBy { get; set; }
        public virtual String VenderId { get; set; }
        public virtual String PreferedContact { get; set; }

        /// <summary>
        /// Everything serialised, including the inherited Person and Trackable fields, goes into
        /// the checksum. Editing any of them therefore makes the record sync again.
        /// </summary>
        public virtual string toJson() { return JsonConvert.SerializeObject(this); }
        /// <summary>
        /// Same SHA1-of-JSON scheme as Appt, so checksums can be compared across object types.
        /// </summary>
        public virtual string getCheckSum() { return toJson().GetSHA1Hash(); }
        /// <summary>
        /// The object-type name is written to syncinfo.objtype.
        /// </summary>
        public virtual string getObjType() { return SyncObjType.CLIENT.ToString(); }
    }
}

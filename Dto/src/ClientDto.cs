/*
 * Represents a client record built on PersonDto's name fields. It adds numbers and labels, contact
 * and address data, an active flag, dynamic extra properties, billable item ids, and in-store
 * credit and points. Its read-only string properties build display text from these values and from
 * localised captions, each layered on the next: FullName feeds NameAndNo, which in turn feeds
 * NameAndNoAndStatus, Desc and NameNoAndCredits. New clients start active with zero credit and
 * points, while the collections start null.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.Util;
using AppResource ;

namespace Dto
{
    [Serializable]
    public class ClientDto : PersonDto
    {
        /// <summary>
        /// Public field rather than a property, with no default value.
        /// </summary>
        public string PreferedContact;
        //客户
        private Int32 _patientNo;    //art ID, employeeNo, userId

        private String _label;//MT, -all capital, unique for one system
        private String _fileNo;// office personal file number, may have same number, but unique inside the branch office,
        //for internal counting
        private String _adrs;
        private String _city;
        private String _province;
        private String _country;
        private String _postCode;
        private String _homePhone;
        private String _workPhone;
        private String _cellPhone;
        private String _email;
        private String _other;
        private String _notes;

        private bool _isActive;

        private String _referredBy;//推荐人

        private IList<DyProperty> _dyPropertys;

        private string _venderId;
        
        /// <summary>
        /// Sets IsActive so that a newly created client counts as active; base() also gives it a
        /// new Id.
        /// </summary>
        public ClientDto()
            : base()
        {
            IsActive = true;

        }

        public Int32 PatientNo
        {
            get { return _patientNo; }
            set { _patientNo = value; }
        }
       
        public String Label
        {
            get { return _label; }
            set { _label = value; }
        }
       
        public String FileNo
        {
            get { return _fileNo; }
            set { _fileNo = value; }
        }
       
        public String Adrs
        {
            get { return _adrs; }
            set { _adrs = value; }
        }
       
        public String City
        {
            get { return _city; }
            set { _city = value; }
        }
       
        public String Province
        {
            get { return _province; }
            set { _province = value; }
        }
       
        public String Country
        {
            get { return _country; }
            set { _country = value; }
        }
       
        public String PostCode
        {
            get { return _postCode; }
            set { _postCode = value; }
        }
       
        public String HomePhone
        {
            get { return _homePhone; }
            set { _homePhone = value; }
        }
      
        public String WorkPhone
        {
            get { return _workPhone; }
            set { _workPhone = value; }
        }
       
        public String CellPhone
        {
            get { return _cellPhone; }
            set { _cellPhone = value; }
        }
        
        public String Email      
        {
            get { return _email; }
            set { _email = value; }
        }
       
        public String Other
        {
            get { return _other; }
            set { _other = value; }
        }
        
        public String Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }


        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }
       
        public String ReferredBy
        {
            get { return _referredBy; }
            set { _referredBy = value; }
        }

        public IList<DyProperty> DyPropertys
        {
            get { return _dyPropertys; }
            set { _dyPropertys = value; }
        }

        public string VenderId
        {
            get { return _venderId; }
            set { _venderId = value; }
        }

        /// <summary>
        /// The constructor does not create this dictionary, so it stays null until assigned.
        /// </summary>
        private Dictionary<String, String> _billableItemIds;

        public Dictionary<String, String> BillableItemIds
        {
            get { return _billableItemIds; }
            set { _billableItemIds = value; }
        }

        /// <summary>
        /// Adds [Label] with no space after it, then LastName, then ", FirstName" only when both
        /// names exist. Example: Label MT, LastName Lee and FirstName Ann give [MT]Lee, Ann. With
        /// no LastName the result is [MT]Ann, and with all three empty it is an empty string.
        /// </summary>
        public String FullName
        {
            get
            {
                String str = "";
                if (!string.IsNullOrEmpty(Label))
                {
                    str += "[" + Label + "]";
                }

                if (!string.IsNullOrEmpty(LastName))
                    str += LastName;
                if (!string.IsNullOrEmpty(FirstName))
                {
                    if (!string.IsNullOrEmpty(LastName))
                        str += ", " + FirstName;
                    else
                        str += FirstName;
                }

                return str;
            }
        }

        /// <summary>
        /// Both balances default to 0, not null.
        /// </summary>
        private decimal _inStoreCredit=0;
        private decimal _inStorePoint=0;

        public Decimal InStoreCredit
        {
            get { return _inStoreCredit; }
            set { _inStoreCredit = value; }
        }

        public Decimal InStorePoint
        {
            get { return _inStorePoint; }
            set { _inStorePoint = value; }
        }

        /// <summary>
        /// Example: FullName [MT]Lee, Ann with PatientNo 42 gives [MT]Lee, Ann (42).
        /// </summary>
        public String NameAndNo
        {
            get
            {
                return FullName + " (" + PatientNo + ")";
            }
        }

        /// <summary>
        /// Four spaces separate the name from the localised active or inactive caption.
        /// </summary>
        public String NameAndNoAndStatus
        {
            get
            {
                return NameAndNo + "    "
                    +(IsActive ?  SchedulerResource.C_Active : SchedulerResource.C_Inactive);
            }

        }
        /// <summary>
        /// Any value other than Gender.Female yields the male caption.
        /// </summary>
        public String GenderAsStr
        {
            get
            {
                return Gender.Equals(Gender.Female) ? SchedulerResource.C_Gender_F : SchedulerResource.C_Gender_M;
            }
        }
        /// <summary>
        /// Builds a multi-line summary: an optional [FileNo], then NameAndNo, then one line for
        /// each non-empty work, mobile and home phone with its caption, email, address, province,
        /// country and post code. Notes come last, after a blank line and a Notes caption. Empty
        /// fields are skipped entirely, so they leave no blank lines.
        /// </summary>
        public String Desc
        {
            get
            {
                String str = "";
                if (!string.IsNullOrEmpty(FileNo))
                {
                     str += "[" + FileNo + "]";
                }
               
                str += NameAndNo + "\r\n" ;

                if (!string.IsNullOrEmpty(WorkPhone))
                    str += SchedulerResource.C_Work + " " + WorkPhone + "\r\n";
                if (!string.IsNullOrEmpty(CellPhone))
                    str += SchedulerResource.C_Mobile + " " + CellPhone + "\r\n";
                if (!string.IsNullOrEmpty(HomePhone))
                    str += SchedulerResource.C_Home + " " + HomePhone + "\r\n";
                if (!string.IsNullOrEmpty(Email))
                    str += Email + "\r\n";

                if (!string.IsNullOrEmpty(Adrs))
                    str += Adrs + "\r\n";
                if (!string.IsNullOrEmpty(Province))
                    str += Province + "\r\n";
                if (!string.IsNullOrEmpty(Country))
                    str += Country + "\r\n";
                if (!string.IsNullOrEmpty(PostCode))
                    str += PostCode + "\r\n";

                if (!string.IsNullOrEmpty(Notes))
                    str += "\r\n" + SchedulerResource.C_Notes + ":\r\n" + Notes;

                return str;
            }
        }

        public String NameNoAndCredits
        {
            get
            {
                String str = "";

                if (!string.IsNullOrEmpty(FileNo))
                {
                   str += "[" + FileNo + "]" ; 
                }

                str += NameAndNo + "\r\n";
                // The caption on this line is fixed text rather than a SchedulerResource entry;
                // StrUtil.ToCurrency formats the amount.
                str += "店内可用余额: " + StrUtil.ToCurrency(InStoreCredit) + "\r\n";
                return str;
            }
        }

       
        /// <summary>
        /// Unlike Desc, no field is checked here: null parts concatenate as empty text, so missing
        /// values leave empty lines or extra spaces. FullName is upper-cased using the current
        /// culture's rules.
        /// </summary>
        public String BillingStr
        {
            get
            {
                return FullName.ToUpper() + "\r\n"
                    + WorkPhone + "\r\n"
                    + Adrs + "\r\n"
                    + City + " " + Province + " " + Country + " " + PostCode;
            }
        }

        /// <summary>
        /// DyPropertys must be assigned before this is read, because iterating a null list throws
        /// NullReferenceException. An empty list gives an empty string; otherwise each item adds
        /// one DisplayLabel: FieldValue line.
        /// </summary>
        public String DyPropertyStr
        {
            get
            {
                String str = "";

                foreach (DyProperty col in DyPropertys)
                    str += col.DisplayLabel + ": " + col.FieldValue + "\r\n";

                return str;
            }
        }

        public String IdInfo
        {
            get
            {
                // The FileNo caption is always present, and its value follows only when FileNo is
                // not null. Example: PatientNo 42 and FileNo F7 give [ID caption] 42    [FileNo
                // caption] F7.
                String str = "[" + AppResource.SchedulerResource.C_ID + "] " 
                    + PatientNo.ToString() + "    [" + AppResource.SchedulerResource.C_FileNo+"] ";
                if (FileNo != null)
                    str += FileNo;
                return str;

            }
        }
    }
}

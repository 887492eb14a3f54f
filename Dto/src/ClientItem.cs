/*
 * Holds one client's identity, contact, address and in-store balance data as a serializable object
 * and formats it for display. FullName is the building block: NameAndNo appends the client number
 * to it, and Desc opens with it before listing phones, email and address. PhoneStr and
 * IsActiveLabel each format a single fact. Every formatted property is computed on each read from
 * the current field values, with labels taken from AppResource.SchedulerResource.
 */
using System;
using AppResource;
using Common;

namespace Dto
{
    [Serializable]
    public class ClientItem : IdentifiableDto
    {

        private Int32 patientNo;
        public Int32 PatientNo
        {
            get { return patientNo; }
            set { patientNo = value; }
        }

        private String fileNo;

        public String FileNo
        {
            get { return fileNo; }
            set { fileNo = value; }
        }

        private String label;
        public String Label {
            get {return label;}
            set { label = value; }
        }

        String firstName;
        public String FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        String lastName;
        public String LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }

        private Gender gender;
        public Gender Gender
        {
            get { return gender; }
            set { gender = value; }
        }

        /// <summary>
        /// Kept as text, not DateTime, so no date parsing or validation happens here.
        /// </summary>
        String birthDate;
        public String BirthDate
        {
            get { return birthDate; }
            set { birthDate = value; }
        }

        String title;
        public String Title
        {
            get { return title; }
            set { title = value; }
        }

        String adrs;
        public String Adrs
        {
            get { return adrs; }
            set { adrs = value; }
        }

        String city;
        public String City
        {
            get { return city; }
            set { city = value; }
        }

        String province;
        public String Province
        {
            get { return province; }
            set { province = value; }
        }

        String country;
        public String Country
        {
            get { return country; }
            set { country = value; }
        }

        String postCode;
        public String PostCode
        {
            get { return postCode; }
            set { postCode = value; }
        }

        String homePhone;
        public String HomePhone
        {
            get { return homePhone; }
            set { homePhone = value; }
        }

        String workPhone;
        public String WorkPhone
        {
            get { return workPhone; }
            set { workPhone = value; }
        }

        String cellPhone;
        public String CellPhone
        {
            get { return cellPhone; }
            set { cellPhone = value; }
        }

        String email;
        public String Email
        {
            get { return email; }
            set { email = value; }
        }

        String other;
        public String Other
        {
            get { return other; }
            set { other = value; }
        }

        String notes;
        public String Notes
        {
            get { return notes; }
            set { notes = value; }
        }

        Boolean _isActive;
        public Boolean IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        DateTime? lastVisit;
        public DateTime? LastVisit
        {
            get { return lastVisit; }
            set { lastVisit = value; }
        }

        #region vender/store

        private String _vender_id;
        public String VenderId
        {
            get { return _vender_id; }
            set { _vender_id = value; }
        }

        String _contactPr;
        public String PreferedContact
        {
            get { return _contactPr; }
            set { _contactPr = value; }
        }


        /// <summary>
        /// InStoreCredit and InStorePoint are plain decimal values, and this class neither checks
        /// nor changes them.
        /// </summary>
        decimal _inStoreCredit;
        public decimal InStoreCredit
        {
            get { return _inStoreCredit; }
            set { _inStoreCredit = value; }
        }


        decimal _inStorePoint;
        public decimal InStorePoint
        {
            get { return _inStorePoint; }
            set { _inStorePoint = value; }
        }

        #endregion
        /// <summary>
        /// Joins an optional bracketed label, the last name and the first name, adding the comma
        /// only when both names exist. Label L, last X and first Y give [L]X, Y. Without a last
        /// name the result is [L]Y, and with no parts at all it is an empty string.
        /// </summary>
        public String FullName
        {
            get
            {
                String name = "";
                if (!string.IsNullOrEmpty(Label))
                {
                    // No space follows the bracket, so the label runs straight into the name.
                    name += "[" + Label + "]";
                }

                if (!String.IsNullOrEmpty(LastName))
                    name += LastName;
                
                if (!String.IsNullOrEmpty(FirstName))
                {
                    if (!String.IsNullOrEmpty(LastName))
                        name += ", " + FirstName;
                    else
                        name += FirstName;
                
                }
                return name;
            }
        }
        /// <summary>
        /// Appends the number in parentheses after FullName, giving [L]X, Y (12). An empty FullName
        /// leaves just a space followed by (12).
        /// </summary>
        public String NameAndNo {
            get { return FullName + " (" + PatientNo + ")"; }
        }

        /// <summary>
        /// Always writes all eight lines separated by CRLF, even for blank fields. String
        /// concatenation turns a null phone, email or address part into empty text, so missing data
        /// shows as a bare label or an empty line instead of an error.
        /// </summary>
        public String Desc
        {
            get
            {
                return FullName + "\r\n" 
                    + AppResource.SchedulerResource.C_Work + " " + WorkPhone + "\r\n"
                    +AppResource.SchedulerResource.C_Mobile+" " + CellPhone  + "\r\n"
                    +AppResource.SchedulerResource.C_Home+" " + HomePhone + "\r\n"
                    + Email + "\r\n"
                    + Adrs + "\r\n" + City + " " + Province + " " + PostCode + "\r\n" + Country;
            }
        }

        /// <summary>
        /// Lists only the phones that are set, in work, home, cell order, each written as a space,
        /// a parenthesised label and the number. With no phones the result is an empty string, and
        /// any non-empty result starts with a space.
        /// </summary>
        public String PhoneStr {
            get {
                String rtn = "";
                if (!String.IsNullOrEmpty(WorkPhone))
                {
                    rtn += " (" + AppResource.SchedulerResource.C_Work + ")" + WorkPhone;
                }
                if (!String.IsNullOrEmpty(HomePhone))
                {
                    rtn += " (" + AppResource.SchedulerResource.C_Home + ")" + HomePhone;
                }

                if (!String.IsNullOrEmpty(CellPhone))
                {
                    rtn += " (" + AppResource.SchedulerResource.C_Cell + ")" + CellPhone;
                }
                return rtn;
            }
        }

        /// <summary>
        /// Maps the flag to the localized yes or no resource text.
        /// </summary>
        public String IsActiveLabel
        {
            get
            {
                return IsActive ? AppResource.SchedulerResource.C_YES : AppResource.SchedulerResource.C_NO;
            }
        }
    }
}

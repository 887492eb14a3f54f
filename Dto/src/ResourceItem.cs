/*
 * Holds one resource's identity, contact, vendor and rate details as a serializable data object.
 * Its read-only properties build the display text and colour from the stored fields: FullName
 * orders the name parts, Display wraps FullName with the title and number, and HourRateLabel
 * formats HourRate according to RateType.
 */
using System;

using AppResource;
using Common;

namespace Dto
{
    /// <summary>
    /// Serialization covers the private backing fields; the computed properties have no fields and
    /// are rebuilt on read.
    /// </summary>
    [Serializable()]
    public class ResourceItem : IdentifiableDto
    {
        private int resourceNo;

        public int ResourceNo
        {
            get { return resourceNo; }
            set { resourceNo = value; }
        }

        private string firstName;

        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        private string lastName;

        public string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        private bool isActive;

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        private string extra;

        public string Extra
        {
            get { return extra; }
            set { extra = value; }
        }

        private string email;

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        private string venderId;

        public string VenderId
        {
            get { return venderId; }
            set { venderId = value; }
        }

        private string venderName;

        public string VenderName
        {
            get { return venderName; }
            set { venderName = value; }
        }

        /// <summary>
        /// HourRate is a currency amount when RateType is the hourly name, and a percentage
        /// otherwise.
        /// </summary>
        private int hourRate;

        public int HourRate
        {
            get { return hourRate; }
            set { hourRate = value; }
        }

        /// <summary>
        /// RateType is compared to the hourly name's exact text, so it is case-sensitive and must
        /// be set before HourRateLabel is read.
        /// </summary>
        private string rateType;

        public string RateType
        {
            get { return rateType; }
            set { rateType = value; }
        }

        private int displayOrder;

        public int DisplayOrder
        {
            get { return displayOrder; }
            set { displayOrder = value; }
        }


        public string HourRateLabel
        {
            get
            {
                // Any RateType other than the HOURLY name, including an empty one, falls to the
                // percentage label; a null RateType throws here. With HourRate 15 that branch
                // shows "15% (" and the percentage text.
                if (RateType.Equals(ResourceRateType.HOURLY.ToString()))
                    return SchedulerResource.C_Rate + ": " + SchedulerResource.C_CurrencySymbol + HourRate + "(" + SchedulerResource.RATETYPE_HOURLY + ")";
                else
                    return SchedulerResource.C_Rate + ": " + HourRate + "% (" + SchedulerResource.RATETYPE_PERCENTAGE + ")";
            }
        }


        /// <summary>
        /// Builds "Last, First": LastName "Lee" and FirstName "Ann" give "Lee, Ann". A missing
        /// LastName gives just "Ann". An empty FirstName returns LastName unchanged, null included.
        /// </summary>
        public string FullName
        {
            get {
                string fullName = LastName;
                if (!string.IsNullOrEmpty(FirstName))
                {
                    if (!string.IsNullOrEmpty(fullName))
                        fullName += ", ";
                    fullName += FirstName;
                }
                return fullName;
            }
        }

        /// <summary>
        /// These are ARGB hex strings: active items get a fully transparent value (alpha 00), and
        /// inactive ones get an opaque colour.
        /// </summary>
        public string ItemColor {
            get
            {
                return IsActive ? "#00000000" : "#FFD4C9C9";
            }
        }

        /// <summary>
        /// With Title "Lead", FullName "Lee, Ann" and ResourceNo 7, this gives "[Lead]Lee, Ann
        /// (7)". A null FullName concatenates as empty, giving "[Lead] (7)".
        /// </summary>
        public string Display {
            get {
                string display = "";
                if (!string.IsNullOrEmpty(Title))
                    display = "[" + Title + "]";
                display += FullName;
                display = display + " (" + ResourceNo.ToString() + ")";
                return display;
            }
        }
    }
}

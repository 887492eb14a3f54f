/*
 * Holds one service's catalog data, including fee, duration in minutes and a comma-separated list
 * of tax ids, and builds display strings from those fields. Each derived property reads only the
 * object's own settable fields and shared resource text, so the fields can be set in any order
 * before these are read.
 */
using System;

namespace Dto 
{
    [Serializable]
    public class ServiceDto: IdentifiableDto 
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public string Barcode { get; set; }
        public decimal Fee { get; set; }
        /// <summary>
        /// Given in minutes, as Desc and DurationStr show.
        /// </summary>
        public int Duration { get; set; }
        public bool IsActive { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Comma-separated tax ids, read by HasTax.
        /// </summary>
        public string Taxs { get; set; }

        /// <summary>
        /// A null or empty Taxs returns false for every id, without splitting.
        /// </summary>
        public bool HasTax(string id)
        {
            if (!string.IsNullOrEmpty(this.Taxs))
            {
                // Split keeps empty parts, so "1," yields "1" and "", and an empty id then
                // matches.
                string[] taxIds = this.Taxs.Split(new char[]{','});
                foreach (string tax in taxIds)
                {
                    // Match is exact, with no trimming. In "1, 2" the id "2" is not found, because
                    // the part is " 2".
                    if (tax.Equals(id))
                        return true;
                }
            }
            return false;
        }
        public string ViewActiveIcon
        {
            get
            {
                // Returns visibility names as strings. ViewInactiveIcon returns the opposite
                // value.
                return this.IsActive ? "Visible" : "Collapsed";
            }
        }
        
        public string ViewInactiveIcon
        {
            get
            {
                return this.IsActive ? "Collapsed" : "Visible";
            }
        }

        public string Desc
        {
            get
            {
                // Fee is appended with decimal's default ToString, not currency format as in
                // FeeLabel, so 12.50 shows as "12.50". A null Description leaves the text ending
                // in a line break.
                return  this.Name + "\r\n" 
                            + AppResource.SchedulerResource.C_Fee +"(" + AppResource.SchedulerResource.C_CurrencySymbol + "):" + this.Fee + "\r\n" 
                            + AppResource.SchedulerResource.C_Duration + ": " + this.Duration.ToString() + " " + AppResource.SchedulerResource.C_Minutes + "\r\n" 
                            + this.Description;
           }
        }

        public string FeeLabel
        {
            get
            {
                // "{0:C}" formats with the current culture's currency.
                return AppResource.SchedulerResource.C_Fee + ":" + string.Format("{0:C}",this.Fee);
            }   
        }

        public string DurationLabel
        {
            get
            {
                // The label joins the resource text and the value with a colon and no space,
                // unlike the ": " that Desc uses.
                return AppResource.SchedulerResource.C_Duration + ":"  + DurationStr;
            }
        }

        public string DurationStr
        {
            get{
					return Common.Util.DateUtil.MinuteToStrShort(this.Duration);
            }
        }

        public string NameAndCode { 
            get{

                    // Example: Code "C1", Name "N" gives "[C1]N".
                    if(string.IsNullOrEmpty(this.Code))
                    return this.Name;
                    else
                    return "[" + this.Code + "]" + this.Name;
            }
        }

        public string NameCodePrice { 
            get { 
                // Adds a space and then the fee as formatted by StrUtil.ToCurrency, after
                // "[Code]Name" or just Name.
                return this.NameAndCode + " " + Common.Util.StrUtil.ToCurrency(this.Fee);
            }
        }
    }
}

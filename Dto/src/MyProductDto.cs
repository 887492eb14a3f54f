/*
 * Carries a product's stock data and builds display strings from it. Name and Code feed
 * NameAndCode, which in turn feeds NameCodePrice and Desc. Prices pass through StrUtil.ToCurrency,
 * and labels come from the scheduler resources. HasTax looks up a tax id in the comma-separated
 * Taxs text, and SaleMsg gathers the messages of the attached convertors.
 */
using System;
using System.Collections.Generic;
using Common.Util;


namespace Dto
{
    [Serializable]
    public class MyProductDto:TrackableDto
    {

        public String Name { get; set; }

        public String Code { get; set; }

        public String Barcode { get; set; }

        /// <summary>
        /// quantity for the measurement's type (i.e. Qty 2 of bottle)
        /// </summary>
        public Int32 MeasureQuantity { get; set; }

        /// <summary>
        /// QTY of a product, use decimal to support weight quantity
        /// </summary>
        public Decimal Quantity { get; set; }

        /// <summary>
        /// unit of measurement, could be count, weight, length
        /// </summary>
        public String MeasureType { get; set; }

        public String MeasureTypeDisplay { get; set; }

        public String Info { get; set; }

        /// <summary>
        /// for display only
        /// </summary>
        public Decimal Price { get; set; }

        public Decimal Cost { get; set; }

        public Boolean IsActive { get; set; }

        public DateTime? MergedInAt { get; set; }

        /// <summary>
        /// Display only
        /// </summary>
        public String MergedInBy { get; set; }

        /// <summary>
        /// display only
        /// </summary>
        public String Taxs { get; set; }

        /// <summary>
        /// LOV for display
        /// </summary>
        public IList<ItemConvertorDto> Convertors { get; set; }
      

        /// <summary>
        /// Splits Taxs on commas and compares each piece to id exactly, with no trimming or case
        /// folding. For example, "T1,T2" matches "T2" but "T1, T2" does not. A null or empty Taxs
        /// returns false.
        /// </summary>
        public Boolean HasTax(String id)
        {
            if (!string.IsNullOrEmpty(Taxs))
            {
                string[] taxIds = Taxs.Split(',');
                foreach(string tax in taxIds){
                    if (tax.Equals(id))
                        return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Puts the code in brackets before the name when a code is set, so Code C7 and Name Soap
        /// give "[C7]Soap". With no code the name stands alone.
        /// </summary>
        public string NameAndCode
        {
            get {
                return string.IsNullOrEmpty(Code) ? Name:"["+Code+"]"+Name;
            }
        }

        /// <summary>
        /// Joins quantity and unit with a space, so 2 and bottle give "2 bottle".
        /// </summary>
        public string MeasureStr
        {
            get
            {
                return MeasureQuantity + " " + MeasureTypeDisplay;
            }
        }

        /// <summary>
        /// This property and ViewInactiveIcon always return opposite values, so exactly one of the
        /// pair is "Visible" for any IsActive.
        /// </summary>
        public string ViewActiveIcon
        {
            get { return IsActive ? "Visible" : "Hidden"; }
        }

        public string ViewInactiveIcon
        {
            get { return IsActive ? "Hidden" : "Visible"; }
        }

        public string NameCodePrice
        {
            get
            {
                return this.NameAndCode +" "+ StrUtil.ToCurrency(this.Price);
            }
        }


        //use for display only
        public string Desc
        {
            get
            {
                string status = IsActive ? AppResource.SchedulerResource.C_Active : AppResource.SchedulerResource.C_Inactive;

                // Builds one labelled line per field, each ending in a line break. Price and cost
                // go through StrUtil.ToCurrency and carry the currency symbol, while quantity
                // prints as the raw decimal.
                string desc = AppResource.SchedulerResource.C_Product + ": " + NameAndCode + "\r\n" +
                        AppResource.SchedulerResource.C_Barcode + ": " + Barcode + "\r\n" +
                        AppResource.SchedulerResource.C_Price + "(" + AppResource.SchedulerResource.C_CurrencySymbol + "): " + StrUtil.ToCurrency(Price) + "\r\n" +
                        AppResource.SchedulerResource.C_Cost + "(" + AppResource.SchedulerResource.C_CurrencySymbol + "): " + StrUtil.ToCurrency(Cost) + "\r\n" +
                        AppResource.SchedulerResource.C_Unit + ": " + MeasureQuantity + " " + MeasureTypeDisplay + "\r\n" +
                        AppResource.SchedulerResource.C_QTY + ": " + Quantity + "\r\n" +
                        AppResource.SchedulerResource.C_Status + ": " + status + "\r\n";
                // The merge line appears only when MergedInBy is set, and a null MergedInAt prints
                // as an empty string inside it.
                if (MergedInBy != null) desc += String.Format(AppResource.SchedulerResource.Msg_Inventory_Update, MergedInAt.ToString(), MergedInBy) + "\r\n";
                desc += AppResource.SchedulerResource.C_Description + ": " + Info + "\r\n";
                return desc;
            }
        }

        public string PriceLabel
        {
            get
            {
                return AppResource.SchedulerResource.C_Price + ":" + StrUtil.ToCurrency(Price);
            }
        }

        public string UnitLabel
        {
            get
            {
                return AppResource.SchedulerResource.C_Measurement+": "+MeasureQuantity+" "+MeasureTypeDisplay;
            }
        }

      
        /// <summary>
        /// Puts a line break before each convertor's message, so a non-empty result starts with
        /// one; two convertors give break, first Msg, break, second Msg. A null or empty Convertors
        /// list yields an empty string.
        /// </summary>
        public string SaleMsg
        {
            get
            {
                string msg = "";
                if (Convertors != null)
                {
                    foreach (ItemConvertorDto c in Convertors)
                    {
                        msg += "\r\n" + c.Msg;
                    }
                }
                return msg;
            }
        }

    }
}

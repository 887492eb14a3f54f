/*
 * A named tax rate given as a percentage, with two read-only labels for display.
 */
using System;

namespace Dto
{
    [Serializable]
    public class TaxItemDto : IdentifiableDto
    {
        private String _name;
        private decimal _taxValue;
        public String Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public decimal TaxValue
        {
            get { return this._taxValue; }
            set { this._taxValue = value; }
        }

        public String ValueLabel
        {
            get
            {
                // The "f2" format always shows two decimals, so 13 becomes "13.00%". The decimal
                // separator follows the current culture.
                return TaxValue.ToString("f2") + "%";
            }
        }

        public String Display
        {
            get
            {
                // Joins the name and the percentage label, for example "GST: 5.00%".
                return Name + ": " + ValueLabel;
            }
        }
    }
}

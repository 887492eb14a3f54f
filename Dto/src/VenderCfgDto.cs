/*
 * Per-vender settings: name, master flag, contact and address lines, and invoice layout options
 * such as footer, logo reference, font sizes, border and watermark. It only stores values apart
 * from a two-line Display label.
 */
using System;

namespace Dto
{
    [Serializable]
    public class VenderCfgDto : TrackableDto
    {
        private String _name;
        /// <summary>
        /// Defaults to false. Nothing here stops more than one vender from being marked as master.
        /// </summary>
        private Boolean _isMaster;
        private String _contact;
        private String _adr1;
        private String _adr2;
        private String _other;
        private String _invoiceFooter;
        /// <summary>
        /// Holds an id string for the logo, not the image data.
        /// </summary>
        private String _logoId;
        /// <summary>
        /// The sizes are kept as strings and are not parsed or checked here. Any code that uses
        /// them has to convert them and handle text that is not a number.
        /// </summary>
        private String _invoiceHeaderFontSize;
        private String _invoiceContentFontSize;
        private String _invoiceBorderSize;
        /// <summary>
        /// Watermark text. Null when no watermark has been set.
        /// </summary>
        private String _invoiceWaterMark;
        private String _invoiceWaterMarkFontSize;

        public String Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public bool IsMaster
        {
            get { return this._isMaster; }
            set { this._isMaster = value; }
        }

        public String Contact
        {
            get { return this._contact; }
            set { this._contact = value; }
        }

        public String Adr1
        {
            get { return this._adr1; }
            set { this._adr1 = value; }
        }

        public String Adr2
        {
            get { return this._adr2; }
            set { this._adr2 = value; }
        }

        public String Other
        {
            get { return this._other; }
            set { this._other = value; }
        }

        public String InvoiceFooter
        {
            get { return this._invoiceFooter; }
            set { this._invoiceFooter = value; }
        }

        public String LogoId
        {
            get { return this._logoId; }
            set { this._logoId = value; }
        }

        public String InvoiceHeaderFontSize
        {
            get { return this._invoiceHeaderFontSize; }
            set { this._invoiceHeaderFontSize = value; }
        }

        public String InvoiceContentFontSize
        {
            get { return this._invoiceContentFontSize; }
            set { this._invoiceContentFontSize = value; }
        }

        public String InvoiceBorderSize
        {
            get { return this._invoiceBorderSize; }
            set { this._invoiceBorderSize = value; }
        }

        public String InvoiceWaterMark
        {
            get { return this._invoiceWaterMark; }
            set { this._invoiceWaterMark = value; }
        }

        public String InvoiceWaterMarkFontSize
        {
            get { return this._invoiceWaterMarkFontSize; }
            set { this._invoiceWaterMarkFontSize = value; }
        }

        public String Display
        {
            get
            {
                // Name on the first line and contact on the second. A null value becomes an empty
                // string when concatenated.
                return Name + "\r\n" + Contact;
            }
        }
    }
}

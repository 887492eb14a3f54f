/*
 * Holds one vendor's contact details, address lines and invoice-layout settings as a plain
 * property bag. Each property reads and writes its own backing field with no validation,
 * conversion or side effects, and the rest of the class's behaviour comes from Trackable.
 */
using System;
using Dao.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Dao {
    public class VenderCfg : Trackable {

        private String name;
        /// <summary>
        /// Defaults to false until set, and nothing here keeps it exclusive across instances.
        /// </summary>
        private bool isMaster;
        private String contact;
        private String adr1;
        private String adr2;
        private String other;
        private String invoiceFooter;
        /// <summary>
        /// Kept as a string, with no check here that it refers to anything.
        /// </summary>
        private String logoId;
        /// <summary>
        /// The sizes are stored as strings, so this class neither parses nor range-checks them, and
        /// empty or non-numeric text is accepted as is.
        /// </summary>
        private String invoiceHeaderFontSize;
        private String invoiceContentFontSize;
        private String invoiceBorderSize;
        private String invoiceWaterMark;
        private String invoiceWaterMarkFontSize;

        /// <summary>
        /// Every property is virtual, so a subclass may override any accessor. Without an override,
        /// a getter returns what was last set, or null for a string never set.
        /// </summary>
        public virtual String Name {
            get => name;
            set => name = value;
        }
        public virtual bool IsMaster {
            get => isMaster;
            set => isMaster = value;
        }
        public virtual String Contact {
            get => contact;
            set => contact = value;
        }
        public virtual String Adr1 {
            get => adr1;
            set => adr1 = value;
        }
        public virtual String Adr2 {
            get => adr2;
            set => adr2 = value;
        }
        public virtual String Other {
            get => other;
            set => other = value;
        }
        public virtual String InvoiceFooter {
            get => invoiceFooter;
            set => invoiceFooter = value;
        }
        public virtual String LogoId {
            get => logoId;
            set => logoId = value;
        }
        public virtual String InvoiceHeaderFontSize {
            get => invoiceHeaderFontSize;
            set => invoiceHeaderFontSize = value;
        }
        public virtual String InvoiceContentFontSize {
            get => invoiceContentFontSize;
            set => invoiceContentFontSize = value;
        }
        public virtual String InvoiceBorderSize {
            get => invoiceBorderSize;
            set => invoiceBorderSize = value;
        }
        /// <summary>
        /// The watermark text and its font size are independent, so either may be set without the
        /// other.
        /// </summary>
        public virtual String InvoiceWaterMark {
            get => invoiceWaterMark;
            set => invoiceWaterMark = value;
        }
        public virtual String InvoiceWaterMarkFontSize {
            get => invoiceWaterMarkFontSize;
            set => invoiceWaterMarkFontSize = value;
        }
    }
}

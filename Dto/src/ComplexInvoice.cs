using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dto
{
    /// <summary>
    /// Complex invoice.
    /// </summary>
    [Serializable]
    public class ComplexInvoice
    {
        /// <summary>
        /// Gets or sets the invoice.
        /// </summary>
        /// <value>The invoice.</value>
        public InvoiceDto Invoice { get; set; }
        /// <summary>
        /// Gets or sets the ship to.
        /// </summary>
        /// <value>The ship to.</value>
        public ClientDto ShipTo { get; set; }
        /// <summary>
        /// Gets or sets the bill to.
        /// </summary>
        /// <value>The bill to.</value>
        public ClientDto BillTo { get; set; }
        /// <summary>
        /// Gets or sets the sale records.
        /// </summary>
        /// <value>The sale records.</value>
        public IList<SaleRecordDto> SaleRecords { get; set; }
        /// <summary>
        /// Gets or sets the vender.
        /// </summary>
        /// <value>The vender.</value>
        public VenderCfgDto Vender { get; set; }
        /// <summary>
        /// Gets or sets the amount paid.
        /// </summary>
        /// <value>The amount paid.</value>
        public decimal Paid { get; set; }
    }
}

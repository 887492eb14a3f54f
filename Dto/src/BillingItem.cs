/*
 * Holds one billable appointment row as a serializable object, with client, service, time, fee,
 * resource and invoice figures plus a checked flag. Unlike ApptItem, its status, display status
 * and colour are stored as plain strings supplied by whoever fills the object. Nothing here
 * derives them from InvoiceTotal and InvoicePaid. StatusForDisplayLabel is the only member that
 * computes anything.
 */
using System;
using Common;
using Common.Util;

namespace Dto
{
    [Serializable]
    public class BillingItem : IdentifiableDto
    {
        /// <summary>
        /// A plain flag that defaults to false and has no effect inside this class.
        /// </summary>
        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        private int apptNo;
        public int ApptNo
        {
            get { return apptNo; }
            set { apptNo = value; }
        }

        private string p_client;
        public string Client
        {
            get { return p_client; }
            set { p_client = value; }
        }

        private string p_client_id;
        public string ClientId
        {
            get { return p_client_id; }
            set { p_client_id = value; }
        }

        private string p_service;
        public string Service
        {
            get { return p_service; }
            set { p_service = value; }
        }

        private DateTime p_start;
        public DateTime StartTime
        {
            get { return p_start; }
            set { p_start = value; }
        }

        private DateTime p_end;
        public DateTime EndTime
        {
            get { return p_end; }
            set { p_end = value; }
        }

        private decimal fee;
        public decimal Fee
        {
            get { return fee; }
            set { fee = value; }
        }

        /// <summary>
        /// Kept as free text, separate from StatusForDisplay, and read by no member of this class.
        /// </summary>
        private string status;
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        private string rsc;
        public string Resource
        {
            get { return rsc; }
            set { rsc = value; }
        }

        private string statusColor;
        public string StatusColor
        {
            get { return statusColor; }
            set { statusColor = value; }
        }

        private int invNo;
        public int InvoiceNo
        {
            get { return invNo; }
            set { invNo = value; }
        }

        private string invoiceId;
        public string InvoiceId
        {
            get { return invoiceId; }
            set { invoiceId = value; }
        }

        private string salerecordId;
        public string SaleRecordId
        {
            get { return salerecordId; }
            set { salerecordId = value; }
        }

        private decimal invTotal;
        public decimal InvoiceTotal
        {
            get { return invTotal; }
            set { invTotal = value; }
        }

        /// <summary>
        /// Stored independently of InvoiceTotal. No balance or payment state is computed from the
        /// pair here.
        /// </summary>
        private decimal invPaid;
        public decimal InvoicePaid
        {
            get { return invPaid; }
            set { invPaid = value; }
        }

        /// <summary>
        /// Stored as text rather than as ApptStatus. StatusForDisplayLabel hands this text to
        /// EnumUtil.StrToEnum to get an ApptStatus value.
        /// </summary>
        private string _StatusForDisplay;
        public string StatusForDisplay
        {
            get { return _StatusForDisplay; }
            set { _StatusForDisplay = value; }
        }


        /// <summary>
        /// Converts the stored StatusForDisplay string to ApptStatus with EnumUtil.StrToEnum. It
        /// then reuses the same ConstantUtil lookup as ApptItem, so both classes label a given
        /// status identically.
        /// </summary>
        public string StatusForDisplayLabel
        {
            get
            {
                return ConstantUtil.getApptStatusString(EnumUtil.StrToEnum<ApptStatus>(this.StatusForDisplay));
            }
        }

        //vender
        private string _vender_id;
        public string VenderId
        {
            get { return _vender_id; }
            set { _vender_id = value; }
        }
        private string _vender_name;
        public string VenderName
        {
            get { return _vender_name; }
            set { _vender_name = value; }
        }
    }

}

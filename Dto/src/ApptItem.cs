/*
 * Carries one appointment's scheduling, client, service, invoice and staff data and turns it into
 * display text and CSV rows. Payment state is derived rather than stored: StatusForDisplay
 * compares InvoiceTotal with Paid whenever an invoice is linked, and StatusStr,
 * StatusForDisplayLabel, the description properties and ToCsvRow all build on it. Labels come from
 * AppResource.SchedulerResource. Dates and amounts are formatted with the current culture's
 * defaults.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.Util;

namespace Dto
{
    [Serializable]
    public class ApptItem : IdentifiableDto, ie.CsvItem
    {
        private int apptNo;
        public int ApptNo
        {
            get { return apptNo; }
            set { apptNo = value; }
        }

        private string resourceId;
        public string ResourceId
        {
            get { return resourceId; }
            set { resourceId = value; }
        }

        private string clientId;
        public string ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }

        private string clientStr;
        public string ClientStr
        {
            get { return clientStr; }
            set { clientStr = value; }
        }

        private string clientContactStr;
        public string ClientContactStr
        {
            get { return clientContactStr; }
            set { clientContactStr = value; }
        }

        private string serviceId;
        public string ServiceId
        {
            get { return serviceId; }
            set { serviceId = value; }
        }

        private string serviceName;
        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        private decimal fee;
        public decimal Fee
        {
            get { return fee; }
            set { fee = value; }
        }

        private DateTime startTime;
        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        private DateTime endTime;
        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }


        private ApptStatus status;
        public ApptStatus Status
        {
            get { return status; }
            set { status = value; }
        }



        private string remark;
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        private string invoiceId;
        public string InvoiceId
        {
            get { return invoiceId; }
            set { invoiceId = value; }
        }

        private int invNo;
        public int InvoiceNo
        {
            get { return invNo; }
            set { invNo = value; }
        }

        private decimal invoiceTotal;
        public decimal InvoiceTotal
        {
            get { return invoiceTotal; }
            set { invoiceTotal = value; }
        }

        private decimal paid;
        public decimal Paid
        {
            get { return paid; }
            set { paid = value; }
        }
        /// <summary>
        /// Computed on each read as InvoiceTotal minus Paid. It goes negative when more was paid
        /// than invoiced, so a total of 50 with 70 paid gives -20.
        /// </summary>
        public decimal InvoiceBalance
        {
            get { return InvoiceTotal - Paid; }
        }

        private DateTime? closeAt;
        public DateTime? CloseAt
        {
            get { return closeAt; }
            set { closeAt = value; }
        }

        private string providedBy;
        public string ProvidedBy
        {
            get { return providedBy; }
            set { providedBy = value; }
        }

        private string secResourceId;
        public string SecResourceId
        {
            get { return secResourceId; }
            set { secResourceId = value; }
        }

        private string assitBy;
        public string AssitBy
        {
            get { return assitBy; }
            set { assitBy = value; }
        }

        private string custNote;
        public string CustNote
        {
            get { return custNote; }
            set { custNote = value; }
        }

        private string custFileNo;
        public string CustFileNo
        {
            get { return custFileNo; }
            set { custFileNo = value; }
        }

        /// <summary>
        /// Always includes the provider line, whereas ApptItemDesc shows it only when an assistant
        /// is set.
        /// </summary>
        public string ListItemDesc
        {
            get
            {
                return getDesc(true);
            }
        }
        public string ApptItemDesc
        {
            get
            {
                return getDesc(false);
            }
        }
        private string getDesc(bool forceResourceInfo)
        {
            // A leading asterisk marks appointments that carry a remark. The remark text itself is
            // appended at the very end.
            String desc = String.IsNullOrEmpty(Remark) ? "" : "*";
            desc += "[" + ApptNo.ToString() + "] " + StatusStr + "\r\n";
            if (!String.IsNullOrEmpty(InvoiceId))
            {
                desc += AppResource.SchedulerResource.C_Invoice + " [" + InvoiceNo.ToString() + "]\r\n";
            }
            if (!String.IsNullOrEmpty(CustFileNo))
            {
                // No line break follows the file number, so it prefixes the client name on the
                // same line, as in [F7] followed by ClientStr.
                desc += "[" + CustFileNo + "] ";
            }
            desc += ClientStr + "\r\n" + ClientContactStr + "\r\n" + ServiceName + "\r\n" + StartTime.ToString() + " ~ " + EndTime.ToString() + "\r\n";
            // When forced, the provider line is always written, and the assistant is added after a
            // comma only if SecResourceId is set. When not forced, both appear together only if
            // SecResourceId is set, so an appointment without an assistant shows no provider at
            // all.
            if (forceResourceInfo)
            {
                desc += AppResource.SchedulerResource.C_ProvidedBy + ": " + ProvidedBy;
                if (!String.IsNullOrEmpty(SecResourceId))
                {
                    desc += " , " + AssitBy;
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(SecResourceId))
                {
                    desc += AppResource.SchedulerResource.C_ProvidedBy + ": " + ProvidedBy;
                    desc += " , " + AssitBy;
                }
            }
            if (!String.IsNullOrEmpty(Remark))
            {
                desc += "\r\n" + AppResource.SchedulerResource.C_Remark + ":" + Remark;
            }
            return desc;
        }

        /// <summary>
        /// The label comes from the derived StatusForDisplay. The balance suffix is added when that
        /// status is PARTIALPAID. With a total of 100 and 40 paid, the suffix shows 60
        /// formatted as currency in the current culture.
        /// </summary>
        public string StatusStr
        {
            get
            {
                ApptStatus st = this.StatusForDisplay;
                if (st.Equals(ApptStatus.PARTIALPAID))
                    return ConstantUtil.getApptStatusString(st) + " (" + string.Format("{0:c}", (this.InvoiceTotal - this.Paid)) + ")";
                else
                    return ConstantUtil.getApptStatusString(st);
            }
        }

        public ApptStatus StatusForDisplay
        {
            get
            {
                // Without an invoice the stored Status is shown unchanged. With one, the stored
                // Status is ignored and the state comes from comparing InvoiceTotal with Paid.
                if (string.IsNullOrEmpty(this.InvoiceId))
                    return this.Status;

                // Equality is tested before the zero check, so an invoice with a total of 0 and 0
                // paid counts as FULLPAID rather than NOTPAIDYET.
                if (this.InvoiceTotal == this.Paid)
                    return ApptStatus.FULLPAID;

                // Reached only when total and paid differ, so 0 paid against a total of 80 gives
                // NOTPAIDYET.
                if (this.Paid == 0m)
                    return ApptStatus.NOTPAIDYET;

                // Paid is now nonzero and not equal to the total. A total of 100 with 40 paid
                // gives PARTIALPAID, while a total of 100 with 120 paid falls through to OVERPAID.
                if (this.InvoiceTotal > this.Paid)
                    return ApptStatus.PARTIALPAID;

                if (this.InvoiceTotal < this.Paid)
                    return ApptStatus.OVERPAID;

                //default
                return ApptStatus.NOTSET;
            }
        }

        public string StatusForDisplayLabel
        {
            get
            {
                return ConstantUtil.getApptStatusString(StatusForDisplay);
            }
        }
        public string ApptWithNo
        {
            get
            {
                // A zero ApptNo gets the new-appointment label instead of the number label. The
                // number still follows, so it reads as that label plus ": 0".
                if (ApptNo == 0)
                    return AppResource.SchedulerResource.Msg_New_Appt + ": " + ApptNo.ToString();
                else
                    return AppResource.SchedulerResource.C_ApptNo + ": " + ApptNo.ToString();
            }
        }
        //csv
        #region ie.CsvItem Members

        public IList<string> GetCsvHeader()
        {
            // These eight column titles must stay in the same order as the eight values ToCsvRow
            // adds. Changing one list without the other shifts every later column.
            List<string> rtn = new List<string>()
            {
                AppResource.SchedulerResource.C_ApptNo,
                AppResource.SchedulerResource.Title_Sale_ServiceTime,
                AppResource.SchedulerResource.C_Status,
                AppResource.SchedulerResource.C_Customer,
                AppResource.SchedulerResource.C_Contact,
                AppResource.SchedulerResource.Report_DailyDetail_ServiceFee,
                AppResource.SchedulerResource.C_Fee,
                AppResource.SchedulerResource.Report_DailyDetail_ResourceRate
            };
            return rtn;
        }

        /// <summary>
        /// Produces one row in header order. The service column joins ServiceName and Remark with a
        /// colon. The last column names the provider, followed by the assist label and AssitBy when
        /// SecResourceId is set.
        /// </summary>
        public IList<string> ToCsvRow()
        {
            List<string> rtn = new List<string>();
            rtn.Add(ApptNo.ToString());
            rtn.Add(StartTime.ToString() + " ~ " + EndTime.ToString());
            // Uses StatusStr, so a partially paid invoice exports its outstanding balance in the
            // status column.
            rtn.Add(StatusStr);
            rtn.Add(ClientStr);
            rtn.Add(ClientContactStr);
            rtn.Add(ServiceName + ":" + Remark);
            rtn.Add(Fee.ToString());
            String tag = ProvidedBy;
            if (!String.IsNullOrEmpty(SecResourceId))
            {
                tag += " [" + AppResource.SchedulerResource.C_Assist + "]" + AssitBy;
            }
            rtn.Add(tag);

            return rtn;
        }

        #endregion

        //vender
        private string _vender_id;
        /// <summary>
        /// Vendor fields are plain storage, and no other member of this class reads them.
        /// </summary>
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

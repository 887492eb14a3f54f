/*
 * Reads billing rows for appointments from one SQL select that left-joins each appointment to its
 * vendor, sale record, client, resource, invoice line, invoice and invoice total and paid views.
 * Each public query appends its own where clause and optional date and vendor filters to baseQry,
 * fills a parameter dictionary, runs it through apptDao.QueryList and passes the raw rows to
 * QryToBillingItems, which maps them by column position. The placeholders written into the SQL and
 * the keys added to the dictionary must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common.Util;
using Common;
using Dao;
using Dao.Generic;
using Dto;

namespace Service
{
    public class BillingService : IBillingService
    {
        /// <summary>
        /// Set from outside; every query in this class goes through it, so it must be assigned
        /// first.
        /// </summary>
        public IApptDao apptDao { get; set; }

        /// <summary>
        /// Returns closed appointments whether or not they were invoiced. A null date or empty
        /// vendor skips that filter, so all nulls return every closed appointment.
        /// </summary>
        public IList<BillingItem> getAllBilllingItem(DateTime? startDate, DateTime? endDate, string venderId)
        {
            string strQuery = baseQry;
            strQuery += "where a.Status = :para1 ";
            if (startDate != null)
            {
                strQuery += "and a.StartTime >= :startDate ";
            }
            if (endDate != null)
            {
                // The end bound is exclusive but becomes midnight after endDate (see the endDate
                // parameter below), so the whole end day counts: an endDate at 15:30 on a Friday
                // becomes Saturday 00:00, and a Friday 23:59 appointment still matches.
                strQuery += "and a.StartTime < :endDate ";
            }
            if (!string.IsNullOrEmpty(venderId))
            {
                strQuery += "and a.VenderId = :venderId ";
            }

            IDictionary<string, object> paras = new Dictionary<string, object>();
            // The status is compared as the enum's ToString text.
            paras.Add("para1", ApptStatus.CLOSED.ToString());
            if (startDate != null)
            {
                // Only the date part is kept, so the start bound is midnight of startDate whatever
                // its time.
                paras.Add("startDate", startDate.Value.Date);
            }
            if (endDate != null)
            {
                paras.Add("endDate", endDate.Value.Date.AddDays(1));
            }
            if (!string.IsNullOrEmpty(venderId))
            {
                paras.Add("venderId", venderId);
            }

            return QryToBillingItems(apptDao.QueryList(strQuery, paras));

        }

        /// <summary>
        /// An appointment counts as billed when the joins reach an invoice; there is no status
        /// filter here, so invoiced appointments of any status are returned.
        /// </summary>
        public IList<BillingItem> getBilledItem(DateTime? startDate, DateTime? endDate, string venderId)
        {
            string strQuery = baseQry;
            strQuery += "where i.Id is not null ";
            if (startDate != null)
            {
                strQuery += "and a.StartTime >= :startDate ";
            }
            if (endDate != null)
            {
                strQuery += "and a.StartTime < :endDate ";
            }
            if (!string.IsNullOrEmpty(venderId))
            {
                strQuery += "and a.VenderId = :venderId ";
            }

            IDictionary<string, object> paras = new Dictionary<string, object>();
            if (startDate != null)
            {
                paras.Add("startDate", startDate.Value.Date);
            }
            if (endDate != null)
            {
                paras.Add("endDate", endDate.Value.Date.AddDays(1));
            }
            if (!string.IsNullOrEmpty(venderId))
            {
                paras.Add("venderId", venderId);
            }

            return QryToBillingItems(apptDao.QueryList(strQuery, paras));
        }

        /// <summary>
        /// Closed appointments with no invoice; with getBilledItem this splits closed appointments
        /// into invoiced and not invoiced.
        /// </summary>
        public IList<BillingItem> getUnBilledItem(DateTime? startDate, DateTime? endDate, string venderId)
        {
            string strQuery = baseQry;
            strQuery += "where a.Status = :para1 and i.Id is null ";
            if (startDate != null)
            {
                strQuery += "and a.StartTime >= :startDate ";
            }
            if (endDate != null)
            {
                strQuery += "and a.StartTime < :endDate ";
            }
            if (!string.IsNullOrEmpty(venderId))
            {
                strQuery += "and a.VenderId = :venderId ";
            }

            IDictionary<string, object> paras = new Dictionary<string, object>();
            paras.Add("para1", ApptStatus.CLOSED.ToString());
            if (startDate != null)
            {
                paras.Add("startDate", startDate.Value.Date);
            }
            if (endDate != null)
            {
                paras.Add("endDate", endDate.Value.Date.AddDays(1));
            }
            if (!string.IsNullOrEmpty(venderId))
            {
                paras.Add("venderId", venderId);
            }

            return QryToBillingItems(apptDao.QueryList(strQuery, paras));
        }

        /// <summary>
        /// Returns null when no row matches and also when the joins yield several rows for the
        /// appointment, such as more than one sale record or invoice line.
        /// </summary>
        public BillingItem getBillingItemByApptId(string apptId)
        {
            string strQuery = baseQry;
            strQuery += "where a.Id = :apptId";

            IDictionary<string, object> paras = new Dictionary<string, object>();
            paras.Add("apptId", apptId);

            IList<BillingItem> qryResult = QryToBillingItems(apptDao.QueryList(strQuery, paras));

            return qryResult.Count == 1 ? qryResult[0] : null;
        }

        /// <summary>
        /// Maps by index, so indexes must follow baseQry's select order; adding or moving a column
        /// shifts every index after it. StartTime and EndTime are cast directly and need values.
        /// </summary>
        private IList<BillingItem> QryToBillingItems(IList<object[]> qry)
        {
            IList<BillingItem> list = new List<BillingItem>();
            foreach (object[] item in qry)
            {
                BillingItem billingItem = new BillingItem();
                billingItem.ApptNo = Convert.ToInt16(item[0]);
                billingItem.Service = item[1] as string;
                billingItem.StartTime = (DateTime)item[2];
                billingItem.EndTime = (DateTime)item[3];
                billingItem.Fee = Convert.ToDecimal(item[4]);
                billingItem.Status = item[5] as string;
                // Names are shown last name first, e.g. "Last, First (42)" for a client with
                // patient number 42.
                billingItem.Resource = item[7] as string + ", " + item[6];
                billingItem.Client = item[9] as string + ", " + item[8] + " (" + item[10] + ")";
                billingItem.InvoiceNo = Convert.ToInt16(item[11]);
                billingItem.InvoiceId = item[12] as string;
                billingItem.ClientId = item[13] as string;
                billingItem.Id = item[14] as string;
                billingItem.SaleRecordId = item[15] as string;
                billingItem.InvoiceTotal = Convert.ToDecimal(item[16]);
                billingItem.InvoicePaid = Convert.ToDecimal(item[17]);
                billingItem.VenderId = item[18] as string;
                billingItem.VenderName = item[19] as string;
                list.Add(billingItem);
            }
            return list;
        }

        /// <summary>
        /// Every join is a left join, so appointments without invoice or other links still appear,
        /// and one appointment can repeat per matching sale record or invoice line. The trailing
        /// space lets where clauses be appended directly.
        /// </summary>
        private string baseQry = @"select a.ApptNo, a.ServiceName, a.StartTime, a.EndTime,a.Fee, a.Status, 
r.FirstName as ResourceFirstName, r.LastName as ResourceLastName, 
c.FirstName as ClientFirstName,c.LastName as ClientLastName,c.PatientNo,
i.InvoiceNo, i.Id as InvoiceId, c.Id as ClientId, a.Id as ApptId, sr.id as SaleRecordId, it.Total as InvoiceTotal, ip.Paid as InvoicePaid, a.VenderId, vc.Name as VenderName
from Appt a 
left join VenderCfg vc on vc.id = a.VenderId
left join salerecord sr on sr.orderid = a.id
left join Client c on a.ClientId = c.Id 
left join ResourceInfo r on r.Id = a.ResourceId  
left join InvoiceLine il on il.RefId = sr.Id
left join Invoice i on i.Id = il.InvoiceId 
left join Invoice_Total it on it.Id = i.Id
left join Invoice_Paid ip on ip.Id = i.Id ";
    }
}

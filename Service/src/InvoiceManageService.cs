/*
 * Runs invoice report queries and maps their rows into InvoiceItem objects. Each public query
 * appends its own WHERE clause to the shared baseQry, and may add optional billing-date and vendor
 * filters. It binds only the parameters whose clauses it added, runs the SQL through a DAO, and
 * passes the object[] rows to QryToItems. That method reads columns by position, so the column
 * order in baseQry and the indexes in QryToItems must change together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dto;
using Dao;
using Common;
using Common.Util;
using AppResource;
using Dto.ie;
using Dao.Generic;

namespace Service
{
    public class InvoiceManageService : IInvoiceManageService
    {

        /// <summary>
        /// Selects 14 columns in a fixed order that QryToItems reads by index. Client names are
        /// built as "last, first (patientno)" from the bill-to and ship-to joins. Totals and paid
        /// amounts come from left joins, so an invoice with no matching Invoice_Total or
        /// Invoice_Paid row still appears, with nulls in those columns. The trailing space lets
        /// callers append "where ..." directly.
        /// </summary>
        private string baseQry = "select i.Id, i.InvoiceNo, i.billto, coalesce(cc.lastname,'')||', '||coalesce(cc.firstname,'')||' ('||cc.patientno||')' as BillToName,  i.shipto, coalesce(c.lastname,'')||', '||coalesce(c.firstname,'')||' ('||c.patientno||')'  as ShipToName, i.remark, i.billingdate, i.isvalid, i.comments, total.total, paid.paid, i.VenderId, vc.Name as VenderName from Invoice i left join VenderCfg vc on vc.Id = i.VenderId left join Invoice_Total total on total.id = i.id left join Invoice_Paid paid on paid.id = i.id left join Client c on c.Id = i.shipto left join Client cc on cc.Id = i.billto ";

        public IApptDao apptDao { get; set; }
        public IInvoiceDao invoiceDao { get; set; }
   

        public IList<InvoiceItem> getAllInvoiceItem(DateTime? startDate, DateTime? endDate, string venderId)
        {
            // "1=1" lets every optional filter start with "and". Each fragment ends with a space
            // so the next one can be appended safely.
            string qry = baseQry + "where 1=1 ";
            if (startDate.HasValue)
            {
                qry += "and i.BillingDate >= :startDate ";
            }

            if (endDate.HasValue)
            {
                // The end bound is exclusive but is bound to the day after endDate (see the
                // parameter below), so the whole end day is included.
                qry += "and i.BillingDate < :endDate ";
            }

            if (!string.IsNullOrEmpty(venderId))
            {
                qry += "and i.VenderId = :venderId ";
            }

            IDictionary<string, object> param = new Dictionary<string, object>();

            if (startDate.HasValue)
            {
                param.Add("startDate", startDate.Value.Date);
            }

            if (endDate.HasValue)
            {
                // Adding one day to the date part turns an end of day D at 15:30 into D+1 at
                // 00:00. Combined with "<", this keeps every invoice billed on day D.
                param.Add("endDate", endDate.Value.Date.AddDays(1));
            }

            if (!string.IsNullOrEmpty(venderId))
            {
                // Parameter keys must match the :names in the SQL. A key is added only under the
                // same condition as its clause, so no unused parameter is bound.
                param.Add("venderId", venderId);
            }

            return this.QryToItems(this.invoiceDao.QueryList(qry, param));
        }

        public IList<InvoiceItem> getPaidItem(DateTime? startDate, DateTime? endDate, string venderId)
        {
            // Keeps only invoices whose total equals the amount paid. For example, total 100 and
            // paid 100 is kept, while total 100 and paid 40 is not. Under SQL comparison rules, a
            // null on either side is never equal, so it drops the row.
            string qry = baseQry + "where total.total = paid.paid ";
            if (startDate.HasValue)
            {
                qry += "and i.BillingDate >= :startDate ";
            }

            if (endDate.HasValue)
            {
                qry += "and i.BillingDate < :endDate ";
            }

            if (!string.IsNullOrEmpty(venderId))
            {
                qry += "and i.VenderId = :venderId ";
            }

            IDictionary<string, object> param = new Dictionary<string, object>();

            if (startDate.HasValue)
            {
                param.Add("startDate", startDate.Value.Date);
            }

            if (endDate.HasValue)
            {
                param.Add("endDate", endDate.Value.Date.AddDays(1));
            }

            if (!string.IsNullOrEmpty(venderId))
            {
                param.Add("venderId", venderId);
            }

            return this.QryToItems(this.apptDao.QueryList(qry, param));
        }

        public IList<InvoiceItem> getUnPaidItem(DateTime? startDate, DateTime? endDate, string venderId)
        {
            // Keeps only invoices whose paid amount is exactly 0. A partly paid invoice, such as
            // total 100 with 40 paid, is excluded.
            string qry = baseQry + "where paid.paid = 0 ";
            if (startDate.HasValue)
            {
                qry += "and i.BillingDate >= :startDate ";
            }

            if (endDate.HasValue)
            {
                qry += "and i.BillingDate < :endDate ";
            }

            if (!string.IsNullOrEmpty(venderId))
            {
                qry += "and i.VenderId = :venderId ";
            }

            IDictionary<string, object> param = new Dictionary<string, object>();

            if (startDate.HasValue)
            {
                param.Add("startDate", startDate.Value.Date);
            }

            if (endDate.HasValue)
            {
                param.Add("endDate", endDate.Value.Date.AddDays(1));
            }

            if (!string.IsNullOrEmpty(venderId))
            {
                param.Add("venderId", venderId);
            }

            return this.QryToItems(this.apptDao.QueryList(qry, param));
            
        }


        public IList<InvoiceItem> getItemWithBalance(DateTime? startDate, DateTime? endDate, string venderId)
        {
            // Keeps invoices that still owe money, whether partly or fully unpaid. For example,
            // total 100 with 40 paid is kept and shows a balance of 60.
            string qry = baseQry + "where total.total > paid.paid ";
            if (startDate.HasValue)
            {
                qry += "and i.BillingDate >= :startDate ";
            }

            if (endDate.HasValue)
            {
                qry += "and i.BillingDate < :endDate ";
            }

            if (!string.IsNullOrEmpty(venderId))
            {
                qry += "and i.VenderId = :venderId ";
            }

            IDictionary<string, object> param = new Dictionary<string, object>();

            if (startDate.HasValue)
            {
                param.Add("startDate", startDate.Value.Date);
            }

            if (endDate.HasValue)
            {
                param.Add("endDate", endDate.Value.Date.AddDays(1));
            }

            if (!string.IsNullOrEmpty(venderId))
            {
                param.Add("venderId", venderId);
            }

            return this.QryToItems(this.apptDao.QueryList(qry, param));
            
        }

        public InvoiceItem getItemByInvoiceId(string invoiceId)
        {
            string qry = baseQry + "where i.Id = :invoiceId";
            IDictionary<string, object> param = new Dictionary<string, object>();
            param.Add("invoiceId", invoiceId);
            IList<InvoiceItem> items = this.QryToItems(this.apptDao.QueryList(qry, param));
            // Returns null both when no invoice matches and when more than one row comes back.
            return (items.Count == 1) ? items[0] : null;
        }

      

        /// <summary>
        /// Maps each row positionally: index n is the n-th column of baseQry. Columns read with "as
        /// String" become null when the value is not a string, rather than throwing.
        /// </summary>
        private IList<InvoiceItem> QryToItems(IList<object[]> qry)
        {
            IList<InvoiceItem> items = new List<InvoiceItem>();
            foreach (var row in qry)
            {
                InvoiceItem item = new InvoiceItem();
                item.Id = row[0] as String;
                item.InvoiceNo = Convert.ToInt32(row[1]);
                item.BillTo = row[2] as String;
                item.BillToName = row[3] as String;
                item.ShipTo = row[4] as String;
                item.ShipToName = row[5] as String;
                item.Remark = row[6] as String;
                // A direct cast, so column 7 must hold a DateTime; any other value throws.
                item.BillingDate = (DateTime)row[7];

                int valid = 0;
               
                // TryParse leaves valid at 0 when the text is not an integer. So "1" gives true,
                // "0" gives false, and text such as "true" also gives false.
                Int32.TryParse(row[8].ToString(), out valid);

                item.IsValid = (valid) > 0 ? true:false;

                item.Comments = row[9] as String;
                // Convert.ToDecimal(object) turns a null into 0. Balance is derived rather than
                // read, for example total 150 minus paid 100 gives 50.
                item.Total = Convert.ToDecimal(row[10]);
                item.Paid = Convert.ToDecimal(row[11]);
                item.Balance = item.Total - item.Paid;

                item.VenderId = row[12] as String;
                item.VenderName = row[13] as string;
               
                items.Add(item);
            }
            return items;
        }










    }
}

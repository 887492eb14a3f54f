/*
 * Builds accounts-receivable and client-referral report figures by running SQL through
 * invoiceDao.QueryList and turning each returned row into a key and a number. Each method binds
 * startDate and endDate as a half-open range on CreatedAt, from midnight of the start day up to
 * but not including midnight after the end day. The two receivable methods add a VenderId
 * condition only when venderId is non-empty.
 */
using System;
using System.Collections.Generic;
using Dao;
using Dao.Generic;
using NHibernate;
using NHibernate.Util;
using NHibernate.Linq;
using Dto;

using Common;

namespace Service
{
	public class ReportService: IReportService
	{
		public IInvoiceDao invoiceDao{
			get;
			set;
		}




		/// <summary>
		/// Unions four queries into rows labelled 'InvoiceSubTotal', one row per tax item name,
		/// 'InvoiceTotal' and 'InvoicePaid'. The venderId condition is appended to each of the four
		/// parts, and the one named parameter serves them all. Rows are added with Dictionary.Add,
		/// which throws if two rows share a label.
		/// </summary>
		public Dictionary<string, decimal> getDataForARSumReport(DateTime startDate, DateTime endDate, string venderId){
			string sql = "select 'InvoiceSubTotal', sum(ilsv.subtotal) as amount from invoice_line_sum_view ilsv " +
				" left join invoice i on i.id = ilsv.invoiceid " +
				" where i.CreatedAt >= :startDate and i.CreatedAt < :endDate ";
			if (!string.IsNullOrEmpty (venderId)) {
				sql += " and i.VenderId = :venderId ";
			}
			sql += "union " +
				"select iti.name, sum(iti.amount) as amount from invoicetaxitem iti " +
				" left join invoiceline il on il.id = iti.invoicelineid " +
				" left join invoice i on i.id = il.invoiceid " +
				"where i.CreatedAt >= :startDate and i.CreatedAt < :endDate ";
			if (!string.IsNullOrEmpty (venderId)) {
				sql += " and i.VenderId = :venderId ";
			}
			sql += "group by iti.name " +
				"union " +
				" select 'InvoiceTotal', sum(it.total) as amount from invoice_total it left join invoice i on i.id = it.id" +
				" where i.CreatedAt >= :startDate and i.CreatedAt < :endDate ";
			if (!string.IsNullOrEmpty (venderId)) {
				sql += " and i.VenderId = :venderId ";
			}
			sql += "union select 'InvoicePaid', sum(ip.paid) as amount from invoice_paid ip " +
				" left join invoice i on i.id = ip.id" +
				" where i.CreatedAt >= :startDate and i.CreatedAt < :endDate ";
			if (!string.IsNullOrEmpty (venderId)) {
				sql += " and i.VenderId = :venderId ";
			}
			Dictionary<string, object> param = new Dictionary<string, object> ();
			param.Add ("startDate", startDate.Date);
			// Example: a start at 15:30 on day one and an end at 09:00 on day three bind midnight
			// of day one and midnight of day four, so all of day three is included.
			param.Add ("endDate", endDate.Date.AddDays(1));
			if (!string.IsNullOrEmpty (venderId)) {
				param.Add ("venderId", venderId);
			}

			Dictionary<string, decimal> rs = new Dictionary<string, decimal>();
			IList<Object[]> list = this.invoiceDao.QueryList(sql, param);
			foreach(Object[] row in list){
				rs.Add(row[0] as string, Convert.ToDecimal(row[1]));
			}
			return rs;
		}

		/// <summary>
		/// Sums payment amounts per transaction type for payments whose invoice falls in the range,
		/// counting null amounts as zero; the type becomes the key.
		/// </summary>
		public Dictionary<string, decimal> getPaySumsForARSumReport(DateTime startDate, DateTime endDate, string venderId){
			string sql = "select p.transactiontype, Sum( COALESCE (p.amount,0)) as amount from Payment p left join invoice i on p.invoiceid = i.id " +
				" where i.CreatedAt >= :startDate and i.CreatedAt < :endDate ";

			if (!string.IsNullOrEmpty (venderId)) {
				sql += " and i.VenderId = :venderId ";
			}
			sql += "group by p.transactiontype ";

			Dictionary<string, object> param = new Dictionary<string, object> ();
			param.Add ("startDate", startDate.Date);
			param.Add ("endDate", endDate.Date.AddDays(1));
			if (!string.IsNullOrEmpty (venderId)) {
				param.Add ("venderId", venderId);
			}

			Dictionary<string, decimal> rs = new Dictionary<string, decimal>();
			IList<Object[]> list = this.invoiceDao.QueryList(sql, param);
			foreach(Object[] row in list){
				rs.Add(row[0] as string, Convert.ToDecimal(row[1]));
			}
			return rs;
		}

		/// <summary>
		/// Counts clients created in the range for each referrer, grouping clients with no referrer
		/// under an empty-string key. This query takes no vendor filter.
		/// </summary>
		public IList<KVIntReportItem> getDataForCustReferral(DateTime startDate, DateTime endDate){
			string sql = "select COALESCE(c.referredby,''), count(COALESCE(c.referredby,'')) from Client c " +
				" where c.CreatedAt >= :startDate and c.CreatedAt < :endDate group by COALESCE(c.referredby,'') " ;


			Dictionary<string, object> param = new Dictionary<string, object> ();
			param.Add ("startDate", startDate.Date);
			param.Add ("endDate", endDate.Date.AddDays(1));

			IList<KVIntReportItem> rs = new List<KVIntReportItem>();
			IList<Object[]> list = this.invoiceDao.QueryList(sql, param);
			foreach(Object[] row in list){
				rs.Add(new KVIntReportItem(){
						Key = row[0] as string,
						Value = Convert.ToInt32(row[1])
					});
			}
			return rs;
		}



	}
}

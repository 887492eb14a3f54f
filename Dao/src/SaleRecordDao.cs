using System.Collections.Generic;
using Dao.Generic;
using NHibernate;
using NHibernate.Criterion;

namespace Dao
{
    public class SaleRecordDao : HibernateDao<SaleRecord, string>, ISaleRecordDao
    {
        /// <summary>
        /// The sale record made for an order item (an appointment); null when there is none.
        /// </summary>
        public SaleRecord FindByOrderItemId(string orderId)
        {
            return CurrentSession.QueryOver<SaleRecord>().Where(p => p.OrderId == orderId).SingleOrDefault();
        }

        /// <summary>
        /// The sale records that the invoice's lines refer to by RefId.
        /// </summary>
        public IList<SaleRecord> FindByInvoiceId(string invoiceId)
        {
            var lineRefs = QueryOver.Of<InvoiceLine>().Where(l => l.InvoiceId == invoiceId).Select(l => l.RefId);
            return CurrentSession.QueryOver<SaleRecord>().WithSubquery.WhereProperty(p => p.Id).In(lineRefs).List();
        }

        public IList<SaleRecord> FindByProductId(string prodId)
        {
            return CurrentSession.QueryOver<SaleRecord>().Where(p => p.ProductId == prodId).List();
        }
    }
}

using System.Collections.Generic;
using Dao.Generic;
using NHibernate;

namespace Dao
{
    public class InvoiceDao : HibernateDao<Invoice, string>, IInvoiceDao
    {
        public Invoice FindById(string id)
        {
            return Get(id);
        }

        /// <summary>
        /// Returns null when no invoice has the number.
        /// </summary>
        public Invoice FindByNo(int invoiceNo)
        {
            return CurrentSession.QueryOver<Invoice>().Where(p => p.InvoiceNo == invoiceNo).SingleOrDefault();
        }

        /// <summary>
        /// The client's invoices are the ones billed to it.
        /// </summary>
        public IList<Invoice> FindByClientId(string clientId)
        {
            return CurrentSession.QueryOver<Invoice>().Where(p => p.BillTo == clientId).List();
        }
    }
}

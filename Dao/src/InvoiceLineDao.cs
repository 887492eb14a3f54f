using System.Collections.Generic;
using Dao.Generic;
using NHibernate;

namespace Dao
{
    public class InvoiceLineDao : HibernateDao<InvoiceLine, string>, IInvoiceLineDao
    {
        public IList<InvoiceLine> FindByInvoiceId(string invoiceId)
        {
            return CurrentSession.QueryOver<InvoiceLine>().Where(p => p.InvoiceId == invoiceId).List();
        }

        public InvoiceLine FindById(string id)
        {
            return Get(id);
        }

        /// <summary>
        /// A sale record is billed on at most one line; null when it is on none.
        /// </summary>
        public InvoiceLine FindByRefId(string refId)
        {
            return CurrentSession.QueryOver<InvoiceLine>().Where(p => p.RefId == refId).SingleOrDefault();
        }
    }
}

/*
 * Adds two NHibernate QueryOver lookups to the generic Payment DAO. Each runs on the current
 * session and returns every payment whose InvoiceId or AccountId equals the given id; an id that
 * matches nothing gives an empty list.
 */
using System.Collections.Generic;
using Dao.Generic;
using NHibernate;

namespace Dao
{
    public class PaymentDao : HibernateDao<Payment, string>, IPaymentDao
    {
        public IList<Payment> FindByInvoiceId(string invoiceId)
        {
            return CurrentSession.QueryOver<Payment>().Where(p => p.InvoiceId == invoiceId).List();
        }

        /// <summary>
        /// AccountId holds the paying client's id.
        /// </summary>
        public IList<Payment> FindByAccountId(string accountId)
        {
            return CurrentSession.QueryOver<Payment>().Where(p => p.AccountId == accountId).List();
        }
    }
}

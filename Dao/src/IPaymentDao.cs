/*
 * Payment storage with queries listing the payments for an invoice or for an account.
 */
using System.Collections.Generic;
using Dao.Generic;

namespace Dao
{
    public interface IPaymentDao : IGenericDao<Payment, string>
    {
        IList<Payment> FindByInvoiceId(string invoiceId); 
        IList<Payment> FindByAccountId(string accountId);
    }
}

/*
 * InvoiceLine storage: the lines of an invoice, or a single line by its id or by refId.
 */
using Dao.Generic;
using System.Collections.Generic;

namespace Dao
{
    public interface IInvoiceLineDao : IGenericDao<InvoiceLine, string>
    {
        IList<InvoiceLine> FindByInvoiceId(string invoiceId);

        InvoiceLine FindById(string id);

        InvoiceLine FindByRefId(string refId);
    }
}

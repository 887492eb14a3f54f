/*
 * Invoice storage with lookups by id, by invoice number, and all invoices of a client.
 */
using System.Collections.Generic;
using Dao.Generic;

namespace Dao
{
    public interface  IInvoiceDao : IGenericDao<Invoice, string>
    {
        Invoice FindById(string id);
        Invoice FindByNo(int invoiceNo);
        IList<Invoice> FindByClientId(string clientId); 
    }
}

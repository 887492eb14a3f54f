/*
 * SaleRecord storage: a single record by order item id, or all records for an invoice or a
 * product.
 */
using Dao.Generic;
using System.Collections.Generic;

namespace Dao
{
    public  interface ISaleRecordDao : IGenericDao<SaleRecord, string>
    {
        SaleRecord FindByOrderItemId(string orderId);

        IList<SaleRecord> FindByInvoiceId(string invoiceId);

        IList<SaleRecord> FindByProductId(string prodId);
    }
}

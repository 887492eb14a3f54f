/*
 * Declares invoice listings over a nullable date range and a vender id: all invoices, paid,
 * unpaid, and those with a balance. It also declares lookup of one InvoiceItem by invoice id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dto;
using Dao;
using Common;
using Common.Util;

namespace Service
{
    public interface IInvoiceManageService
    {
        IList<InvoiceItem> getAllInvoiceItem(DateTime? startDate, DateTime? endDate, String venderId);
        
        IList<InvoiceItem> getPaidItem(DateTime? startDate, DateTime? endDate, String venderId);

        IList<InvoiceItem> getUnPaidItem(DateTime? startDate, DateTime? endDate, String venderId);

        IList<InvoiceItem> getItemWithBalance(DateTime? startDate, DateTime? endDate, String venderId);

        InvoiceItem getItemByInvoiceId(String invoiceId);
    }
}

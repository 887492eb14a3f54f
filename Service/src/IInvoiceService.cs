/*
 * Declares invoice operations: lookups by ref id, order id, id or integer invoice number, and
 * mapping an id to its number. Invoices can be created from a sale, from a DTO, or from item ids
 * with ship-to and bill-to text. It also declares deletion with comments and reads of the total
 * and ship-to.
 */
using Common;
using Dao;
using Dto;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Service
{
    public interface IInvoiceService
    {
        InvoiceDto findByRefId(string refId);
        InvoiceDto findByOrderId(String orderId);

        InvoiceDto findByInvoiceId(String id);

        InvoiceDto findByInvoiceNo(int invoiceNo);

        int findInvoiceNoById(String id);

        String createNewInvoice(string saleId, String op, String venderId);

        String createInvoice(InvoiceDto dto, String op);

        void deleteInvoice(string invoiceId, string comments, string op);

        string createInvoice(IList<string> itemIds, string shipTo, string billTo, string op, String venderId);

        decimal getInvoiceTotal(string invoiceId);

        string getShipTo(string invoiceId);

    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Dao;
using Dto;

namespace Service
{
    public interface ISaleRecordService
    {
        /// <summary>
        /// Null start or end dates leave that side of the range open.
        /// </summary>
        IList<SaleRecordItem> getSaleItems(DateTime? startDate, DateTime? endDate, string soldById, string locationId);
        SaleRecordDto getSaleItemById(string id);
        IList<SaleRecordDto> getSaleItemsByInvoiceId(string invoiceId);
        /// <summary>
        /// Finds the sale record that belongs to one order item.
        /// </summary>
        SaleRecordDto getSaleItemByOrderItemId(string orderItemId);
        /// <summary>
        /// Creates the whole list of records in one call, under one operator.
        /// </summary>
        void createSaleRecord(IList<SaleRecordDto> data, String op);
        /// <summary>
        /// The commission may depend on the resource, the fee and the service length in minutes.
        /// </summary>
        Decimal CalculateCommission(string resourceId, Decimal Fee, double serviceMinutes);
        /// <summary>
        /// Returns an array of export rows rather than a list, filtered by dates and location.
        /// </summary>
        Dto.ie.SaleRecordExport[] getSaleRecordForExport(DateTime? startDate, DateTime? endDate, string locationId);

        /// <summary>
        /// in prepaid deduction, after retrun my deleted item, we need to remove the item from sale record to avoid double deduction
        /// </summary>
        /// <param name="prodId"></param>
        /// <returns></returns>
        IList<SaleRecordDto> getSaleItemByProductId(string prodId);

        // prepaid related
        /// <summary>
        /// returns ( SaleRecordId, OrderItemId) without the creditInfo prefix
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns></returns>
        Dictionary<string, string> getBillableItemIds(string clientId, string locationId);

        /// <summary>
        /// records are sorted by SoldDate asc
        /// when billing the prepaid charge, it uses first in first out
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns></returns>
        IList<SaleRecordDto> getBillableItems(string clientId, string locationId);
    }
}

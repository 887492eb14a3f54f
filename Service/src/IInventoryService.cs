/*
 * Declares inventory transaction operations: listing, creating, reading, updating, cancelling and
 * merging in by id. It also declares a per-product stock adjustment by a decimal consumed count
 * tied to an integer sale record id, and lists of known providers and warehouses.
 */
using System;
using System.Collections.Generic;
using Dto;
using Dao;
using Common.Util;
using Common;
using Dao.Generic;
namespace Service
{
    public interface IInventoryService
    {
        IList<InventoryTransactionListItem> getAllInventoryTransactions();

        void createTransaction(InventoryTransactionDto dto, string op);

        void cancelInventoryTransaction(string id, string op);

        void mergeInInventoryTransaction(string id, string op);

        InventoryTransactionDto getInventoryTransactionById(string id);

        void updateInventoryTransaction(InventoryTransactionDto dto, string op);

        void adjustProdInventory(String prodId, decimal consumedCount, int saleRecordId, string op);

        List<String> getProviders();
        List<String> getWarehouses();
    }
}

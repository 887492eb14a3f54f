/*
 * Declares per-customer store operations. Transactions can be added and fetched. Credits and
 * points are read as decimals and changed by an amount, with invoice and message details.
 * Prepurchased items can be listed as view items or as consumable DTOs, and fetched, added in
 * batches for a vender, updated and deleted.
 */
using System;
using System.Collections.Generic;
using Dto;
namespace Service
{
    public interface IInStoreService
    {
        void addTransaction(InStoreTransactionDto dto, String op);

        IList<InStoreTransactionDto> getTransactionsByClientId(string custId);

        InStoreTransactionDto getTransactionById(String id);

        InStoreTransactionItem getTransactionItemById(String id);

        /// <summary>
        /// This method returns the resulting transaction, unlike updatePointsByCustId, which
        /// returns nothing.
        /// </summary>
        InStoreTransactionDto updateCreditByCustId(string custId, decimal amount, string paymentId, string invoiceId, string msg, string op, string venderId);

        decimal getCreditsByCustId(string custId);
        void updatePointsByCustId(string custId, decimal amount, string invoicdId, string msg, String op);
        decimal getPointsByCustId(string custId);
        PrePurchasedItemDto getInStoreItemById(String id);
        IList<PrePurchasedItemViewItem> findAllInStoreItemsByClientId(String clientId);

        IList<PrePurchasedItemDto> findConsumableInStoreItemsByClientId(String clientId);

        void deleteInStoreItemById(String id);

        void addBatchInStoreItems(IList<PrePurchasedItemDto> items, String venderId, String op);

        void updateInStoreItem(PrePurchasedItemDto item, String op);
    }
}

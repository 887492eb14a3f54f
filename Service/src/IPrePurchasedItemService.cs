using System;
using System.Collections.Generic;
using Dao;
using Dto;

namespace Service
{
    public interface IPrePurchasedItemService
    {
        /// <summary>
        /// Prepaid items a client has bought ahead of use.
        /// </summary>
        PrePurchasedItemDto getItemById(string id);
        IList<PrePurchasedItemViewItem> findAllItemsByClientId(string clientId);
        /// <summary>
        /// Only the items the client can still consume, unlike findAllItemsByClientId, which
        /// returns view items.
        /// </summary>
        IList<PrePurchasedItemDto> findConsumableItemsByClientId(string clientId);
        void deleteItemById(string id);
        void addBatchItems(IList<PrePurchasedItemDto> items, string op);

        // update single item, used in apply to sale and return to inventory
        void updateItem(PrePurchasedItemDto item, String op);
    }
}

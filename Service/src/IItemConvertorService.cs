/*
 * Declares convertor records tied to items: add, update, create-or-update, remove by id or remove
 * all for an item, and list by item, by invoice or all. processConvertosByInvoiceId acts on an
 * invoice given client, vender and op arguments, and returns nothing.
 */
using Dao;
using Dto;
using System;
using System.Collections;
using System.Collections.Generic;
namespace Service
{
    public interface IItemConvertorService
    {
        void addCovertor(ItemConvertorDto dto, String op);

        void createOrUpdateCovertor(ItemConvertorDto dto, String op);

        void updateCovertor(ItemConvertorDto dto, String op);

        void removeConvertor(String id);

        void removeAllByItemId(String itemId);

        IList<ItemConvertorDto> getConvertorsByItemId(string itemId);

        IList<ItemConvertorDto> getConvertorsByInvoiceId(string invoiceId);

        IList<ItemConvertorDto> getAllConvertors();

        void processConvertosByInvoiceId(string invoiceId, string clientId, string venderId, string op);
    }
}

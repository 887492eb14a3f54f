/*
 * Declares tax item upkeep: list all, delete by id, and one call that adds or updates.
 */
using System;
using System.Collections.Generic;
using Dao;
using Dto;
using Common;
using AppResource;

namespace Service
{
    public interface ITaxItemService
    {
        IList<TaxItemDto> getAllTaxItems();
        void deleteById(String id);
        void addOrUpdateTaxItem(TaxItemDto dto);
    }
}

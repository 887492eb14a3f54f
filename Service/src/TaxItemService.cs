using System;
using System.Collections.Generic;
using System.Linq;
using Common.Util;
using Dao;
using Dto;

namespace Service
{
    /// <summary>
    /// Tax items as a plain list, sorted by Name.
    /// </summary>
    public class TaxItemService : ITaxItemService
    {
        public ITaxItemDao taxItemDao { get; set; }

        public IList<TaxItemDto> getAllTaxItems()
        {
            return taxItemDao.List().Select(t => t.TranslateTo<TaxItemDto>()).OrderBy(t => t.Name).ToList();
        }

        /// <summary>
        /// An unknown id is ignored.
        /// </summary>
        public void deleteById(String id)
        {
            TaxItem item = taxItemDao.Get(id);
            if (item != null)
                taxItemDao.Delete(item);
        }

        /// <summary>
        /// A dto whose id is not stored yet is added under that id; otherwise the stored item is
        /// updated.
        /// </summary>
        public void addOrUpdateTaxItem(TaxItemDto dto)
        {
            TaxItem item = taxItemDao.Get(dto.Id);
            if (item == null)
            {
                taxItemDao.Save(dto.TranslateTo<TaxItem>());
            }
            else
            {
                item.PopulateWith(dto);
                taxItemDao.Update(item);
            }
        }
    }
}

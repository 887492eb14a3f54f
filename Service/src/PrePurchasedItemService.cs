using System;
using System.Collections.Generic;
using System.Linq;
using AppResource;
using Common.Util;
using Dao;
using Dao.Generic;
using Dto;

namespace Service
{
    /// <summary>
    /// Items a client bought ahead of use. An item is consumed once a sale record names it as its
    /// product (SaleRecordService sells each item once); its invoice is the one whose line refers
    /// to that sale record.
    /// </summary>
    public class PrePurchasedItemService : IPrePurchasedItemService
    {
        public IPrePurchasedItemDao itemDao { get; set; }

        /// <summary>
        /// Column order is fixed; RowToViewItem reads the rows by index 0 to 18.
        /// </summary>
        private string viewQry = "select p.id, p.clientid, p.name, p.itemvalue, p.convertedpoints, p.refid, p.sourceinvoiceid, si.invoiceno as sourceinvoiceno, sr.id as salerecordid, il.invoiceid, ci.invoiceno, sr.createdat as consumedat, coalesce(si.venderid, sr.venderid) as venderid, vc.name as vendername, p.createdat, p.createdby, p.updatedat, p.updatedby, coalesce(ms.name, mp.name) as refserviceinfo from prepurchaseditem p left join invoice si on si.id = p.sourceinvoiceid left join salerecord sr on sr.productid = p.id left join invoiceline il on il.refid = sr.id left join invoice ci on ci.id = il.invoiceid left join vendercfg vc on vc.id = coalesce(si.venderid, sr.venderid) left join myservice ms on ms.id = p.refid left join myproduct mp on mp.id = p.refid ";

        /// <summary>
        /// Null when no item has this id.
        /// </summary>
        [UnitOfWork]
        public PrePurchasedItemDto getItemById(string id)
        {
            PrePurchasedItem item = itemDao.Get(id);
            if (item == null) return null;
            return EntityToDto(item);
        }

        /// <summary>
        /// Every item of the client, consumed or not, newest first.
        /// </summary>
        public IList<PrePurchasedItemViewItem> findAllItemsByClientId(string clientId)
        {
            string qry = viewQry + "where p.clientid = :clientId order by p.createdat desc";
            IDictionary<string, object> paras = new Dictionary<string, object> { { "clientId", clientId } };
            return itemDao.QueryList(qry, paras).Select(RowToViewItem).ToList();
        }

        /// <summary>
        /// The client's items that no sale record has used yet, newest first.
        /// </summary>
        [UnitOfWork]
        public IList<PrePurchasedItemDto> findConsumableItemsByClientId(string clientId)
        {
            return itemDao.GetAllByClient(clientId).Select(EntityToDto).Where(d => !d.IsConsumed()).ToList();
        }

        /// <summary>
        /// An unknown id is ignored.
        /// </summary>
        public void deleteItemById(string id)
        {
            PrePurchasedItem item = itemDao.Get(id);
            if (item != null)
                itemDao.Delete(item);
        }

        [UnitOfWork]
        public void addBatchItems(IList<PrePurchasedItemDto> items, string op)
        {
            foreach (PrePurchasedItemDto dto in items)
            {
                dto.CreatedAt = DateTime.Now;
                dto.CreatedBy = op;
                itemDao.Save(dto.TranslateTo<PrePurchasedItem>());
            }
        }

        /// <summary>
        /// Writes the stored fields of the item back; an item that is not stored is an error.
        /// </summary>
        public void updateItem(PrePurchasedItemDto item, String op)
        {
            PrePurchasedItem entity = itemDao.Get(item.Id);
            if (entity == null)
                throw new Exception(SchedulerResource.C_ItemNotFound);
            item.UpdatedAt = DateTime.Now;
            item.UpdatedBy = op;
            entity.PopulateWith(item);
            itemDao.Update(entity);
        }

        /// <summary>
        /// Adds the sale record and invoice that consumed the item, when there are any.
        /// </summary>
        private PrePurchasedItemDto EntityToDto(PrePurchasedItem item)
        {
            PrePurchasedItemDto dto = item.TranslateTo<PrePurchasedItemDto>();
            string qry = "select sr.id, il.invoiceid from salerecord sr left join invoiceline il on il.refid = sr.id where sr.productid = :id";
            IList<object[]> rows = itemDao.QueryList(qry, new Dictionary<string, object> { { "id", item.Id } });
            if (rows.Count > 0)
            {
                dto.SaleRecordId = rows[0][0] as string;
                dto.InvoiceId = rows[0][1] as string;
            }
            return dto;
        }

        private PrePurchasedItemViewItem RowToViewItem(object[] row)
        {
            return new PrePurchasedItemViewItem
            {
                Id = row[0] as string,
                ClientId = row[1] as string,
                Name = row[2] as string,
                ItemValue = row[3] == null ? 0 : Convert.ToDecimal(row[3]),
                ConvertedPoints = row[4] == null ? 0 : Convert.ToInt32(row[4]),
                RefId = row[5] as string,
                SourceInvoiceId = row[6] as string,
                SourceInvoiceNo = row[7] == null ? 0 : Convert.ToInt32(row[7]),
                SaleRecordId = row[8] as string,
                InvoiceId = row[9] as string,
                InvoiceNo = row[10] == null ? 0 : Convert.ToInt32(row[10]),
                ConsumedAt = row[11] == null ? (DateTime?)null : Convert.ToDateTime(row[11]),
                VenderId = row[12] as string,
                VenderName = row[13] as string,
                CreatedAt = row[14] == null ? (DateTime?)null : Convert.ToDateTime(row[14]),
                CreatedBy = row[15] as string,
                UpdatedAt = row[16] == null ? (DateTime?)null : Convert.ToDateTime(row[16]),
                UpdatedBy = row[17] as string,
                RefServiceInfo = row[18] as string
            };
        }
    }
}

/*
 * Keeps stock receipt and return documents and books them into product stock. A document is
 * created with its items, can be edited or voided while unbooked, and is booked by
 * mergeInInventoryTransaction, which changes each product's quantity and weighted cost and then
 * sets IsMerged. adjustProdInventory lowers stock for a consumed sale and logs it through the
 * inherited logger. The list, provider and warehouse reads run raw SQL through dao and map rows by
 * column position, so baseQry and QryToItems must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dao;
using Dto;
using Common.Util;
using Common;
using Dao.Generic;

namespace Service
{
    public class InventoryService:BaseService,IInventoryService
    {
        /// <summary>
        /// Set through the property. Every public method except adjustProdInventory dereferences it
        /// without a check, so it must be assigned before those calls.
        /// </summary>
        IInventoryTransactionDao _dao;
        public IInventoryTransactionDao dao {
            get { return _dao; }
            set { _dao = value; }
        }

        /// <summary>
        /// Product store, read and written only by mergeInInventoryTransaction and
        /// adjustProdInventory.
        /// </summary>
        IMyProductDao _prodDao;
        public IMyProductDao prodDao {
            get { return _prodDao; }
            set { _prodDao = value; }
        }

        /// <summary>
        /// Copies the dto header and each dto item into entities, stamping creation time and
        /// operator, then saves the document once. dto.Items is iterated without a check, so a null
        /// list throws. Items keep whatever Id and ParentId the dto carried; only
        /// updateInventoryTransaction assigns fresh ids.
        /// </summary>
        [UnitOfWork]
        public void createTransaction(InventoryTransactionDto dto, string op)
        {
            InventoryTransaction invTran = dto.TranslateTo<InventoryTransaction>();
            invTran.CreatedAt = DateTime.Now;
            invTran.CreatedBy = op;
            invTran.Items = new List<InventoryTransactionItem>();

            foreach (InventoryTransactionItemDto i in dto.Items)
            {
                invTran.Items.Add(i.TranslateTo<InventoryTransactionItem>());
            }

            dao.Save(invTran);
        }

        /// <summary>
        /// Voiding is refused once the transaction is booked. A missing or already void transaction
        /// is ignored.
        /// </summary>
        [UnitOfWork]
        public void cancelInventoryTransaction(string id, string op)
        {
            InventoryTransaction tran = dao.FindById(id);
            if (tran != null && !tran.IsVoid)
            {
                if (tran.IsMerged)
                {
                    throw new Exception("进退货单已登帐，不可撤销");
                }

                // The row is kept and flagged rather than deleted, so later updates and bookings
                // of it throw on IsVoid.
                tran.IsVoid = true;
                tran.UpdatedAt = DateTime.Now;
                tran.UpdatedBy = op;
                dao.Update(tran);
            }
        }

        /// <summary>
        /// Books a receipt or return into product stock. It needs a transaction that exists, has
        /// not been booked, is not void and is not empty, and afterwards IsMerged blocks cancel,
        /// edit and a second booking.
        /// </summary>
        [UnitOfWork]
        public void mergeInInventoryTransaction(string id, string op)
        {
            InventoryTransaction tran = dao.FindById(id);
            if (tran == null) throw new Exception("此单未找到");
            if (tran.IsMerged) throw new Exception("此单已登帐,不可重复登帐");
            if (tran.IsVoid) throw new Exception("此单已作废");
            if (tran.Items == null || tran.Items.Count == 0) throw new Exception("空单无法登帐");

            // update item info
            MyProduct prod;
            decimal origPrice;
            decimal itemPrice;
            decimal newQty;
            decimal newCost;
            foreach (InventoryTransactionItem item in tran.Items)
            {
                prod = prodDao.Get(item.ProdId);
                // Current stock value: quantity times unit cost, before this item is applied.
                origPrice = prod.Quantity * prod.Cost;
                // Discount is a percent. Quantity 10 at 5 with a 20 discount gives 40.
                itemPrice = item.Quantity*item.UnitPrice*(1 - tran .Discount/100);
                // A return lowers stock. Stock 10 at cost 4 is worth 40. Returning 4 units at
                // price 5 with no discount gives an itemPrice of 20, a newQty of 6 and a newCost
                // of (40 - 20) / 6, about 3.33, before conversion.
                newQty = tran.IsReceive ? prod.Quantity + item.Quantity : prod.Quantity - item.Quantity;
                // Weighted average cost. Stock of 10 at 4 is worth 40; receiving 10 worth 40 gives
                // 80/20 = 4. A return subtracts its value instead. If the new quantity is 0,
                // the cost stays as it was.
                newCost = newQty == 0 ? prod.Cost : tran.IsReceive ? (origPrice + itemPrice) / newQty
                                                             : (origPrice - itemPrice)/newQty;
                

                // Only the converted cost is stored. The next booking derives origPrice from this
                // stored value, not from the unconverted newCost.
                prod.Cost = AppUtil.decimalToCurrency(newCost);
                prod.Quantity = newQty;
                prod.MergedInAt = DateTime.Now;
                prod.MergedInBy = op;
                prodDao.Save(prod);
            }

            tran.IsMerged = true;
            tran.UpdatedAt = DateTime.Now;
            tran.UpdatedBy = op;
            dao.Save(tran);
        }

        /// <summary>
        /// An unknown id gives null. Otherwise the returned dto always has a non-null Items list,
        /// which is empty when the entity has no items.
        /// </summary>
        public InventoryTransactionDto getInventoryTransactionById(string id)
        {
            InventoryTransaction item = dao.FindById(id);
            if (item == null) return null;

            InventoryTransactionDto dto = item.TranslateTo<InventoryTransactionDto>();
            dto.Items = new List<InventoryTransactionItemDto>();
            if (item.Items != null)
            {
                foreach (InventoryTransactionItem i in item.Items)
                {
                    dto.Items.Add(i.TranslateTo<InventoryTransactionItemDto>());
                }
            }
            return dto;
        }

        /// <summary>
        /// Items are replaced as a whole, each copy getting a new id and the parent id, so item ids
        /// from the dto are not kept.
        /// </summary>
        [UnitOfWork]
        public void updateInventoryTransaction(InventoryTransactionDto dto, string op)
        {
            
            InventoryTransaction invTran = dao.FindById(dto.Id);
            if (invTran.IsMerged) throw new Exception("此单已登帐，不能改动");
            if (invTran.IsVoid) throw new Exception("此单已作废");

            // An existing collection is emptied in place, and a null one is replaced by a new
            // list, so the loop below can always add.
            if (invTran.Items != null)
            {
                invTran.Items.Clear();
            }
            else
            {
                invTran.Items = new List<InventoryTransactionItem>();
            }

            
            // A null dto.Items leaves the document with no items, and mergeInInventoryTransaction
            // then refuses it as empty.
            if (dto.Items != null)
            {
                InventoryTransactionItem item;
                foreach (InventoryTransactionItemDto itemDto in dto.Items)
                {
                    item = itemDto.TranslateTo<InventoryTransactionItem>();
                    item.Id = ShortGuid.NewGuid().ToString();
                    item.ParentId = invTran.Id;
                    invTran.Items.Add(item);
                }
            }

            // Only these header fields come from the dto. IsReceive, IsMerged, IsVoid, RecordNo
            // and the creation stamps are kept as stored, so an edit cannot change direction or
            // status.
            invTran.Discount = dto.Discount;
            invTran.OriBillNo = dto.OriBillNo;
            invTran.Provider = dto.Provider;
            invTran.Remark = dto.Remark;
            invTran.Total = dto.Total;
            invTran.Warehouse = dto.Warehouse;
            invTran.OriDate = dto.OriDate;
            invTran.UpdatedBy = op;
            invTran.UpdatedAt = DateTime.Now;
            

            dao.Update(invTran);
        }

        /// <summary>
        /// The parameter dictionary stays empty because baseQry has no placeholders. Every document
        /// is returned, newest first.
        /// </summary>
        public IList< InventoryTransactionListItem> getAllInventoryTransactions()
        {
            IDictionary<string, object> prms = new Dictionary<string, object>();

            return QryToItems(
                dao.QueryList(baseQry, prms)
            );
        }


        /// <summary>
        /// Column indexes follow baseQry. Flags are stored as numbers where any value above zero
        /// means true, and a null OriDate shows as the current time.
        /// </summary>
        private IList<InventoryTransactionListItem> QryToItems(IList<object[]> qry)
        {
            IList<InventoryTransactionListItem> itemLst = new List<InventoryTransactionListItem>();
            InventoryTransactionListItem item;

            foreach (object[] row in qry)
            {
                item = new InventoryTransactionListItem();
                item.Id = row[0] as string;
                item.CreatedAt = row[1] == null ? (DateTime?)null : (DateTime?)row[1];
                item.CreatedBy = row[2] as string;
                item.UpdatedAt = row[3] == null ? (DateTime?)null : (DateTime?)row[3];
                item.UpdatedBy = row[4] as string;
                item.Provider = row[5] as string;
                item.Warehouse = row[6] as string;
                item.Discount = row[7] == null ? 0: Convert.ToDecimal(row[7]);
                item.OriBillNo = row[8] as string;
                // Convert.ToInt32 and Convert.ToInt16 turn a database null into 0, so a null
                // RecordNo reads as 0 and a null flag reads as false.
                item.RecordNo = Convert.ToInt32(row[9]);
                item.IsReceive = Convert.ToInt16(row[10]) > 0;
                item.IsMerged = Convert.ToInt16(row[11]) > 0;
                item.IsVoid = Convert.ToInt16(row[12]) > 0;
                item.Remark = row[13] as string;
                item.Total = (row[14] == null ? 0 : Convert.ToDecimal(row[14])); 
                item.OriDate =  (row[15] == null ? DateTime.Now : (DateTime)row[15]);

                itemLst.Add(item);
            }

            return itemLst;
           
        }

        /// <summary>
        /// Positions 0 to 15 of this select list are the indexes QryToItems reads. Adding or
        /// reordering a column means changing both places.
        /// </summary>
        private string baseQry = "select it.Id, "
            + "it.CreatedAt, "
            + "it.CreatedBy, "
            + "it.UpdatedAt, "
            + "it.UpdatedBy, "
            + "it.Provider, "
            + "it.Warehouse, "
            + "it.Discount, "
            + "it.OriBillNo, "
            + "it.RecordNo, "
            + "it.IsReceive, "
            + "it.IsMerged, "
            + "it.IsVoid, "
            + "it.Remark, "
            + "it.total, "
            + "it.oridate "
            + "from inventorytransaction it "
            + "order by CreatedAt desc ";

        /// <summary>
        /// Subtracts consumed stock without a floor, so the quantity can go negative. A missing
        /// product is skipped without logging.
        /// </summary>
        public void adjustProdInventory(string prodId, decimal consumedCount, int saleRecordId, string op)
        {
            MyProduct prod = prodDao.Get(prodId);
            if (prod != null)
            {
                prod.Quantity = prod.Quantity - consumedCount;
                prodDao.Update(prod);

                // The message is built from a resource format with the product name, the consumed
                // count and the sale record id. op is passed to the logger separately.
                logger.Info(
                    string.Format(AppResource.SchedulerResource.Msg_ProductConsumedInfo,
                                    prod.Name, consumedCount.ToString(), saleRecordId.ToString()),
                    op);
            }
        }
        

        /// <summary>
        /// Distinct non-empty providers in descending order. Null and empty groups are dropped.
        /// </summary>
        public List<string> getProviders()
        {
            // Grouping makes each provider appear once. The query has no placeholders, so
            // parameters are passed as null. A null result gives an empty list, and any value that
            // is not a string is dropped by the as cast.
            string sql = "select it.Provider "
            + "from inventorytransaction it "
            + "group by it.Provider "
            + "order by it.Provider desc";

            List<string> providers = new List<string>();
            IList<object> qry = dao.QuerySingleColumn(sql, null);
            if(qry != null)
            {
                foreach (object o in qry)
                {
                    if(!string.IsNullOrEmpty(o as string))
                        providers.Add(o as string);
                }
                
            }
            return providers;
        }

        /// <summary>
        /// Same pattern as getProviders, applied to the Warehouse column: distinct values in
        /// descending order, with null and empty values dropped.
        /// </summary>
        public List<string> getWarehouses()
        {
            string sql = "select it.Warehouse "
            + "from inventorytransaction it "
            + "group by it.Warehouse "
            + "order by it.Warehouse desc";

            List<string> warehouses = new List<string>();
            IList<object> qry = dao.QuerySingleColumn(sql, null);
            if (qry != null)
            {
                foreach (object o in qry)
                {
                    if (!string.IsNullOrEmpty(o as string))
                        warehouses.Add(o as string);
                }

            }
            return warehouses;
        }
    }
}

/*
 * Handles sale records. Report queries build SQL over salerecord with optional filters, and their
 * positional rows are mapped into SaleRecordItem or SaleRecordExport. Single-record lookups go
 * through saleRecordDao and are translated to DTOs, with their tax items, via
 * ReflectionExtensions. createSaleRecord either checks a pre-purchased item for an existing sale
 * or adjusts inventory, then saves only new records. CalculateCommission derives pay from the
 * resource's rate type. The billable queries return a client's sale records that no invoice line
 * references yet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AppResource;
using Common;
using Common.Util;
using Dao;
using Dao.Generic;
using Dto;
using Dto.ie;

namespace Service
{
    public class SaleRecordService: ISaleRecordService
    {


        public ISaleRecordDao saleRecordDao { get; set; }
        public IResourceService resourceService { get; set; }
        public IAppSettingDao settingDao { get; set; }
        public IPrePurchasedItemService inStoreItemService { get; set; }
        public IInventoryService inventoryService { get; set; }

        /// <summary>
        /// Selects 14 columns in the order read by RowToObj and getBillableItems. SoldByName is
        /// "last, first(ResourceNo)". The query ends in a join and a space, so callers can append
        /// either "where ..." or a further "left join ...".
        /// </summary>
        private string baseQry = "select sr.id, sr.productname, sr.productinfo, sr.orderid,sr.unitprice, sr.unitcost, sr.qty,sr.soldby, coalesce(ri.lastname,'')||', '||coalesce(ri.firstname,'')||'('||ri.ResourceNo||')' as SoldByName, sr.commission, sr.RecordNo, sr.CreatedAt, sr.venderid, vc.name as vendername from salerecord sr left join VenderCfg vc on vc.id = sr.venderid left join ResourceInfo ri on ri.id = sr.soldby ";
        public IList<SaleRecordItem> getSaleItems(DateTime? startDate, DateTime? endDate, string soldById, string locationId)
        {
            // "1=1" lets each optional filter start with "and". The date bounds work like the
            // invoice queries: start of startDate inclusive, midnight after endDate exclusive.
            string qry = baseQry + "where 1=1 ";
            if (startDate.HasValue)
            {
                qry += "and sr.CreatedAt >= :startDate ";
            }

            if (endDate.HasValue)
            {
                qry += "and sr.CreatedAt < :endDate ";
            }

            if (!string.IsNullOrEmpty(soldById))
            {
                qry += "and sr.SoldBy = :soldBy ";
            }

            if (!string.IsNullOrEmpty(locationId))
            {
                // locationId filters on the vendor column and is bound under the venderId key.
                qry += "and sr.VenderId = :venderId ";
            }

            IDictionary<string, object> param = new Dictionary<string, object>();

            if (startDate.HasValue)
            {
                param.Add("startDate", startDate.Value.Date);
            }

            if (endDate.HasValue)
            {
                param.Add("endDate", endDate.Value.Date.AddDays(1));
            }

            if (!string.IsNullOrEmpty(soldById))
            {
                param.Add("soldBy", soldById);
            }

            if (!string.IsNullOrEmpty(locationId))
            {
                param.Add("venderId", locationId);
            }

            return this.QryToItems(this.saleRecordDao.QueryList(qry, param));
        }

        private IList<SaleRecordItem> QryToItems(IList<object[]> qry)
        {
            IList<SaleRecordItem> items = new List<SaleRecordItem>();
            foreach (var row in qry)
            {
                items.Add(this.RowToObj(row));
            }
            return items;
        }

        /// <summary>
        /// Indexes follow baseQry's column order. Index 11 is sr.CreatedAt, which fills Timestamp,
        /// and a non-DateTime value there throws on the cast.
        /// </summary>
        private SaleRecordItem RowToObj(object[] row)
        {
            SaleRecordItem item = new SaleRecordItem();
            item.Id = row[0] as String;
            item.ProductName = row[1] as String;
            item.ProductInfo = row[2] as String;
            item.OrderId = row[3] as String;
            item.UnitPrice = Convert.ToDecimal(row[4]);
            item.UnitCost = Convert.ToDecimal(row[5]);
            // Qty goes through Int16, so a value above 32767 throws an OverflowException.
            item.Qty = Convert.ToInt16(row[6]);
            item.SoldBy = row[7] as String;
            item.SoldByName = row[8] as String;
            item.Commission = Convert.ToDecimal(row[9]);
            item.RecordNo = Convert.ToInt32(row[10]);
            item.Timestamp = (DateTime)row[11];
            item.VenderId = row[12] as String;
            item.VenderName = row[13] as string;
            return item;
        }

        [UnitOfWork]
        public SaleRecordDto getSaleItemById(string id)
        {
            // A null or empty id returns null without touching the DAO. A missing record also
            // yields null, through EntityToDto.
            if (string.IsNullOrEmpty(id))
                return null;

            SaleRecord entity = saleRecordDao.Get(id);
            return EntityToDto(entity);

        }

        public IList<SaleRecordDto> getSaleItemsByInvoiceId(string invoiceId)
        {
            IList<SaleRecord> data = this.saleRecordDao.FindByInvoiceId(invoiceId);
            IList<SaleRecordDto> dtos = new List<SaleRecordDto>();
            foreach (SaleRecord s in data)
            {
                dtos.Add(EntityToDto(s));
            }
            return dtos;
        }

        public SaleRecordDto getSaleItemByOrderItemId(string orderItemId)
        {
            if (string.IsNullOrEmpty(orderItemId))
                return null;

            SaleRecord entity = this.saleRecordDao.FindByOrderItemId(orderItemId);
            return EntityToDto(entity);
        }

        [UnitOfWork]
        public void createSaleRecord(IList<SaleRecordDto> data,string op)
        {
            if (data == null)
                return;

            // Each record is processed in turn. A failure part way through stops the loop at that
            // record.
            foreach (SaleRecordDto rec in data)
            {
                // ProductId decides the path. If it names a pre-purchased item, only the
                // duplicate-sale check runs. Otherwise, product inventory is adjusted by Qty.
                PrePurchasedItemDto inStoreItem = inStoreItemService.getItemById(rec.ProductId);
                if (inStoreItem != null)
                {
                    //check for duplicate
                    IList<SaleRecord> dup = this.saleRecordDao.FindByProductId(inStoreItem.Id);
                    // Any other stored sale for this pre-purchased item rejects the whole call and
                    // names the item in the message.
                    if (dup != null && dup.Any(s => s.Id != rec.Id))
                    {
                        throw new System.Exception(SchedulerResource.Err_Msg_InStoreItem_Not_Avail + " [" + inStoreItem.Name + "]");
                    }

                }
                else
                {
                    //不是预购品种
                    this.inventoryService.adjustProdInventory(rec.ProductId, rec.Qty, rec.RecordNo, op);
                }

                // Only records with RecordNo at or below 0 are saved here, stamped with the
                // current time and op. Records with a positive RecordNo still pass the checks
                // above, including the inventory adjustment, but are not saved again.
                if (rec.RecordNo <= 0)
                {
                    rec.CreatedAt = DateTime.Now;
                    rec.CreatedBy = op;
                    saleRecordDao.Save(this.DtoToEntity(rec));
                }
            }
        }

        /// <summary>
        /// HOURLY pays HourRate for each hour of service minutes, for example 90 minutes at 20
        /// gives 30. PERCMT treats HourRate as a percentage of Fee, for example 15 on a fee of 200
        /// gives 30. Any other rate type gives 0.
        /// </summary>
        public decimal CalculateCommission(string resourceId, decimal Fee, double serviceMinutes)
        {
            // An unknown resourceId throws, with the id in the message, instead of returning 0.
            ResourceInfoDto resource = this.resourceService.findResourceById(resourceId);
            if (resource == null)
                throw new System.Exception(SchedulerResource.ErrMsg_SaleRecord_FindResource + " Id["+ resourceId + "]");

            decimal commission = new decimal(0);

            if (resource.RateType.Equals(ResourceRateType.HOURLY.ToString()))
            {
                // serviceMinutes is converted to decimal before dividing, so the division by 60
                // and the multiplication run in decimal arithmetic. Fee is not used on this path,
                // and serviceMinutes is not used on the PERCMT path.
                commission = (decimal)serviceMinutes / new decimal(60) * resource.HourRate;
            }

            if (resource.RateType.Equals(ResourceRateType.PERCMT.ToString()))
                commission = Fee * resource.HourRate / new decimal(100);

            return commission;
        }

        public  SaleRecordExport[] getSaleRecordForExport(DateTime? startDate, DateTime? endDate, string locationId)
        {
            // Uses its own 11-column layout, read by RowToExportObj. Here SoldBy is "first last",
            // unlike baseQry. Remark comes from the Appt row joined on sr.orderid.
            string qry = "select sr.recordno, sr.productname,sr.productinfo, sr.unitprice, sr.unitcost,sr.qty, sr.commission, (coalesce(r.firstname,'') || ' ' || coalesce(r.lastname,'')) as SoldBy, a.remark, sr.createdat, vc.name as VenderName from salerecord sr  left join Appt a on a.id = sr.orderid  left join resourceinfo r on r.id = sr.soldby  left join VenderCfg vc on vc.id = sr.venderid  where 1=1 ";
            if (startDate.HasValue)
            {
                qry += "and sr.CreatedAt >= :startDate ";
            }

            if (endDate.HasValue)
            {
                qry += "and sr.CreatedAt < :endDate ";
            }

            if (!string.IsNullOrEmpty(locationId))
            {
                qry += "and sr.VenderId = :venderId ";
            }

            IDictionary<string, object> param = new Dictionary<string, object>();

            if (startDate.HasValue)
            {
                param.Add("startDate", startDate.Value.Date);
            }

            if (endDate.HasValue)
            {
                param.Add("endDate", endDate.Value.Date.AddDays(1));
            }

            if (!string.IsNullOrEmpty(locationId))
            {
                param.Add("venderId", locationId);
            }

            IList<object[]> data =  saleRecordDao.QueryList(qry, param);

            // The array is sized to the row count and filled in row order.
            SaleRecordExport[] exItems = new SaleRecordExport[data.Count];
            int index = 0;
            foreach (object[] row in data)
            {
                exItems[index] = this.RowToExportObj(row);
                index++;
            }
            return exItems;
        }

        private SaleRecordExport RowToExportObj(object[] row)
        {
            SaleRecordExport item = new SaleRecordExport();
         
            item.RecordNo = Convert.ToInt32(row[0]);
            item.ProductName = row[1] as String;
            item.ProductInfo = row[2] as String;
            item.UnitPrice = Convert.ToDecimal(row[3]);
            item.UnitCost = Convert.ToDecimal(row[4]);
            item.Qty = Convert.ToInt16(row[5]);
           
            item.Commission = Convert.ToDecimal(row[6]);
            item.SoldBy = row[7] as String;       
            item.Remark = row[8] as String;

            // DateTime.ToString() formats with the current culture, so the text depends on the
            // machine's settings.
            item.TS = ((DateTime)row[9]).ToString();
            item.Location = row[10] as string;
            return item;
        }

        /// <summary>
        /// Tax items are converted one by one into a new list only when the DTO has a TaxItems
        /// list. Otherwise, the entity keeps whatever TranslateTo set.
        /// </summary>
        private SaleRecord DtoToEntity(SaleRecordDto dto)
        {
            SaleRecord entity = ReflectionExtensions.TranslateTo<SaleRecord>(dto);
            if (dto.TaxItems != null)
            {
                entity.TaxItems = new List<SaleRecordTaxItem>();
                foreach (SaleRecordTaxItemDto taxItemDto in dto.TaxItems)
                {
                    entity.TaxItems.Add(ReflectionExtensions.TranslateTo<SaleRecordTaxItem>(taxItemDto));
                }

            }

            return entity;
        }

        private SaleRecordDto EntityToDto(SaleRecord entity)
        {
            // Null in gives null out, which the single-record lookups rely on to return null for a
            // missing record.
            if (entity == null)
                return null;

            SaleRecordDto dto = ReflectionExtensions.TranslateTo<SaleRecordDto>(entity);
            if (entity.TaxItems != null)
            {
                dto.TaxItems = new List<SaleRecordTaxItemDto>();
                foreach (SaleRecordTaxItem taxItem in entity.TaxItems)
                {
                    dto.TaxItems.Add(ReflectionExtensions.TranslateTo<SaleRecordTaxItemDto>(taxItem));
                }

            }
            return dto;
        }

        public IList<SaleRecordDto> getSaleItemByProductId(string prodId)
        {
            IList<SaleRecord> data = saleRecordDao.FindByProductId(prodId);
            IList<SaleRecordDto> items = new List<SaleRecordDto>();
            foreach (SaleRecord s in data)
            {
                items.Add(EntityToDto(s));
            }
            return items;
        }

        public Dictionary<string,string> getBillableItemIds(string clientId, string locationId)
        {

            // The left join combined with "il.invoiceid is null" keeps sale records that no
            // invoice line with an invoice id refers to.
            string qry = "select sr.id, sr.venderid from salerecord sr left join invoiceline il on il.refid = sr.id where il.invoiceid is null and sr.clientid = :clientId ";


            if (!string.IsNullOrEmpty(locationId))
            {
                qry += "and sr.VenderId = :venderId ";
            }

            IDictionary<string, object> param = new Dictionary<string, object>();
            // A null clientId is bound as an empty string, so the :clientId parameter always
            // exists. In that case, only records whose clientid equals "" match.
            if (clientId != null) param.Add("clientId",clientId); else param.Add("clientId", "");

            if (!string.IsNullOrEmpty(locationId))
            {
                param.Add("venderId", locationId);
            }

            IList<object[]> items = this.saleRecordDao.QueryList(qry, param);

            Dictionary<string,string> result = new Dictionary<string, string>();

            if (items.Count != 0)
            {
                foreach (object[] row in items)
                {
                    // Maps record id to vendor id. Dictionary.Add throws if the same record id is
                    // returned twice.
                    result.Add(row[0] as String, row[1] as string);
                }
            }
            return result;
        }

        public IList<SaleRecordDto> getBillableItems(string clientId, string locationId)
        {
            
            // Appends the invoice-line join directly after baseQry's last join, relying on its
            // trailing space.
            string qry = this.baseQry + "left join invoiceline il on il.refid = sr.id where il.invoiceid is null and sr.clientid = :clientId ";
 

            if (!string.IsNullOrEmpty(locationId))
            {
                qry += "and sr.VenderId = :venderId ";
            }

            IDictionary<string, object> param = new Dictionary<string, object>();
            if (clientId != null) param.Add("clientId", clientId); else param.Add("clientId", "");

            if (!string.IsNullOrEmpty(locationId))
            {
                param.Add("venderId", locationId);
            }

            IList<object[]> items = this.saleRecordDao.QueryList(qry, param);

            List<SaleRecordDto> result = new List<SaleRecordDto>();

            if (items != null)
            {
                foreach (object[] row in items)
                {
                    // Only columns 0 to 7 and 12 are copied to the entity. SoldByName, Commission,
                    // RecordNo and CreatedAt from the row are not carried into the DTO.
                    var entity = new SaleRecord();
                    entity.Id = row[0] as String;
                    entity.ProductName = row[1] as String;
                    entity.ProductInfo = row[2] as String;
                    entity.OrderId = row[3] as String;
                    entity.UnitPrice = Convert.ToDecimal(row[4]);
                    entity.UnitCost = Convert.ToDecimal(row[5]);
                    entity.Qty = Convert.ToInt16(row[6]);
                    entity.SoldBy = row[7] as String;
                    entity.VenderId = row[12] as String;
                    var dto = EntityToDto(entity);
                    // VenderName is set on the DTO after translation, from column 13.
                    dto.VenderName = row[13] as String;
                    result.Add(dto);
                }
            }
            return result;
        }

    }
}

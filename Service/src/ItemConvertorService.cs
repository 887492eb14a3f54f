/*
 * Stores convertor rules that link a sold product or service (ProdId) to a target (Ref), and
 * applies them to invoices. The add, update and remove methods write through dao. The list lookups
 * add product or service display data from prodService and servService.
 * processConvertosByInvoiceId finds the convertors for an invoice with a SQL join, turns each
 * ITEM_IN rule into Convert copies of pre-purchased items for the client, and hands the whole
 * batch to inStoreService, which saves the items and logs one transaction per item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dao;
using Dto;
using Common.Util;
using Common;

namespace Service
{
    public class ItemConvertorService : IItemConvertorService
    {
        /// <summary>
        /// All four collaborators are set through properties. prodService and servService are used
        /// for display lookups and for building items, while inStoreService is used only when
        /// processing an invoice.
        /// </summary>
        private IItemConvertorDao _dao;
        public IItemConvertorDao dao {
            get { return _dao; }
            set { _dao = value; }
        }

        private IMyProductService _prodService;
        public IMyProductService prodService {
            get { return _prodService; }
            set { _prodService = value; }
        }

        private IMyServService _servService;
        public IMyServService servService {
            get { return _servService; }
            set { _servService = value; }
        }

        private IInStoreService _inStoreService;
        public IInStoreService inStoreService {
            get { return _inStoreService; }
            set { _inStoreService = value; }
        }


        /// <summary>
        /// Chooses between insert and update by whether a row with dto.Id already exists.
        /// </summary>
        public void createOrUpdateCovertor(ItemConvertorDto dto, string op)
        {
            ItemConvertor converter = dao.Get(dto.Id);
            // On the update path, updateCovertor reads the same row again by id.
            if (converter == null) this.addCovertor(dto, op);
            else this.updateCovertor(dto, op);
        }

        /// <summary>
        /// The creation stamps are written onto the caller's dto before translation, so the caller
        /// sees them afterwards. The saved row keeps whatever Id the dto carried.
        /// </summary>
        public void addCovertor(ItemConvertorDto dto, string op)
        {
            dto.CreatedAt = DateTime.Now;
            dto.CreatedBy = op;
            dao.Save(dto.TranslateTo<ItemConvertor>());
        }

        /// <summary>
        /// A missing row is ignored. CreatedAt and CreatedBy are left as stored, and every other
        /// editable field is overwritten from the dto, including with nulls.
        /// </summary>
        public void updateCovertor(ItemConvertorDto dto, string op)
        {
            ItemConvertor converter = dao.Get(dto.Id);
            if (converter != null)
            {
                converter.StartDate = dto.StartDate;
                converter.ProdId = dto.ProdId;
                converter.Ref = dto.Ref;
                converter.EndDate = dto.EndDate;
                converter.ConvertType = dto.ConvertType;
                converter.Convert = dto.Convert;
                converter.Formula = dto.Formula;
                converter.UpdatedAt = DateTime.Now;
                converter.UpdatedBy = op;
                converter.Msg = dto.Msg;

                dao.Update(converter);
            }
        }

        /// <summary>
        /// An unknown id does nothing.
        /// </summary>
        public void removeConvertor(string id)
        {
            ItemConvertor converter = dao.Get(id);
            if (converter != null)
            {
                dao.Delete(converter); 
            }
        }

        /// <summary>
        /// Deletes every convertor for this product one by one.
        /// </summary>
        public void removeAllByItemId(string itemId)
        {
            IList<ItemConvertor> converters = dao.FindByProdId(itemId);
            if (converters != null)
            {
                foreach (ItemConvertor converter in converters)
                {
                    dao.Delete(converter); 
                }                
            }
        }

        /// <summary>
        /// Adds display data to each convertor. ProdId is tried as a product, then as a service,
        /// and Ref is only resolved for ITEM_IN convertors.
        /// </summary>
        public IList<ItemConvertorDto> getConvertorsByItemId(string itemId)
        {
            IList<ItemConvertorDto> converters = new List<ItemConvertorDto>();
            IList<ItemConvertor> converterItems = dao.FindByProdId(itemId);
            if (converterItems != null)
            {
                ItemConvertorDto convertor;
                foreach (ItemConvertor item in converterItems)
                {
                    convertor = item.TranslateTo<ItemConvertorDto>();
                    // The service lookup runs only when no product has this id. If both fail,
                    // Product and Service are both null. For types other than ITEM_IN, DestProduct
                    // and DestService stay unset.
                    convertor.Product = this.prodService.findById(convertor.ProdId);
                    if (convertor.Product == null) convertor.Service = this.servService.getServiceById(convertor.ProdId);
                    if (convertor.ConvertType.Equals(InStoreType.ITEM_IN))
                    {
                        convertor.DestProduct = this.prodService.findById(convertor.Ref);
                        if (convertor.DestProduct == null) convertor.DestService = this.servService.getServiceById(convertor.Ref);
                    }
                    converters.Add(convertor);
                }
            }
            return converters;
        }

        /// <summary>
        /// Turns each ITEM_IN convertor matched to the invoice into pre-purchased items for the
        /// client. No client means nothing is created.
        /// </summary>
        public void processConvertosByInvoiceId(string invoiceId, string clientId, string venderId, string op)
        {
            if (string.IsNullOrEmpty(clientId)) return;
            IList<ItemConvertorDto> convertors = this.getConvertorsByInvoiceId(invoiceId);
            if (convertors != null)
            {
                // Items from all matched convertors go into one list, so addBatchInStoreItems runs
                // once per invoice.
                IList<PrePurchasedItemDto> items = new List<PrePurchasedItemDto>();
                int count;
                PrePurchasedItemDto item;
                MyProductDto prod;
                ServiceDto service;

                foreach (ItemConvertorDto convertor in convertors)
                {
                    if (convertor.ConvertType.Equals(InStoreType.ITEM_IN))
                    {
                        // Convert holds the number of items to create and is narrowed to a short,
                        // so fractions are rounded and values over 32767 throw. With Convert 3,
                        // three items are made.
                        count = Convert.ToInt16(convertor.Convert);
                        // A Convert of zero or below gives no iterations and no items for this
                        // convertor.
                        for (int i = 0; i < count; i++)
                        {
                            item = new PrePurchasedItemDto();

                            // The target is looked up first as a product and then as a service. If
                            // neither exists, the item is still added with only the invoice and
                            // client set.
                            prod = prodService.findById(convertor.Ref);
                            if (prod != null)
                            {
                                item.Name = prod.Name;
                                item.ItemValue = prod.Price;
                                item.RefId = prod.Id;
                            }
                            else
                            {
                                service = servService.getServiceById(convertor.Ref);
                                if (service != null)
                                {
                                    item.Name = service.Name;
                                    item.ItemValue = service.Fee;
                                    item.RefId = service.Id;
                                }
                            }

                            item.SourceInvoiceId = invoiceId;
                            item.ClientId = clientId;

                            items.Add(item);
                        }
                    }
                }
                // Called even when nothing matched, so an empty batch can reach
                // addBatchInStoreItems.
                inStoreService.addBatchInStoreItems(items, venderId, op);
            }
        }

        /// <summary>
        /// Finds convertors whose product appears on the invoice through salerecord and
        /// invoiceline. The where clause on il drops unmatched rows, and a product sold on several
        /// lines returns its convertor once per line.
        /// </summary>
        public IList<ItemConvertorDto> getConvertorsByInvoiceId(string invoiceId)
        {
            // The order of this select list sets the indexes RowToObj reads. Each convertor joins
            // to sale records of its product and then to the lines of the given invoice. A
            // convertor is returned only if one of those lines is on that invoice.
            string sql = "select ic.id,  "
                       + "ic.createdby, "
                       + "ic.createdat, "
                       + "ic.updatedby, "
                       + "ic.updatedat, "
                       + "ic.prodid, "
                       + "ic.convert, "
                       + "ic.formula, "
                       + "ic.converttype, "
                       + "ic.ref, "
                       + "ic.startdate, "
                       + "ic.enddate, "
                       + "ic.msg "
                       + " from itemconvertor ic " 
                       + "left join salerecord sr "
                       + "on sr.productid = ic.prodid " 
                       + "left join invoiceline il "
                       + "on il.refid = sr.id " 
                       + "where il.invoiceid =  :invoiceId "
                       + "order by  ic.createdat desc";

            // The :invoiceId placeholder is bound by name from this dictionary.
            IDictionary<string, object> prms = new Dictionary<string, object>();

            prms.Add("invoiceId", invoiceId);

            return QryToItems(dao.QueryList(sql, prms));
        }

        /// <summary>
        /// Rows are mapped without the display lookups, so Product, Service, DestProduct and
        /// DestService stay unset. processConvertosByInvoiceId resolves Ref itself.
        /// </summary>
        private IList<ItemConvertorDto> QryToItems(IList<object[]> qry)
        {
            IList<ItemConvertorDto> itemLst = new List<ItemConvertorDto>();

            foreach (object[] row in qry)
            {
                itemLst.Add(this.RowToObj(row));
            }

            return itemLst;
        }

        /// <summary>
        /// Indexes follow the select list above. converttype must be the exact name of an
        /// InStoreType member, or Enum.Parse throws.
        /// </summary>
        private ItemConvertorDto RowToObj(object[] row)
        {
            ItemConvertorDto item = new ItemConvertorDto();

            item.Id = row[0] as string;
            item.CreatedBy = row[1] as string;
            item.CreatedAt = row[2] == null ? (DateTime?)null : (DateTime?)row[2];
            item.UpdatedBy = row[3] as string;
            item.UpdatedAt = row[4] == null ? (DateTime?)null : (DateTime?)row[4];
            item.ProdId = row[5] as string;
            // A null convert column becomes 0 through Convert.ToDecimal, which then yields no
            // items when processed.
            item.Convert = Convert.ToDecimal(row[6]);
            item.Formula = row[7] as string;
            item.ConvertType = (InStoreType)Enum.Parse(typeof(InStoreType), row[8] as string);
            item.Ref = row[9] as string;
            item.StartDate = row[10] == null ? (DateTime?)null : (DateTime?)row[10];
            item.EndDate = row[11] == null ? (DateTime?)null : (DateTime?)row[11];
            item.Msg = row[12] as string;

            return item;
        }


        /// <summary>
        /// Same enrichment as getConvertorsByItemId, applied to every stored convertor. Each one
        /// can cost up to four product or service lookups.
        /// </summary>
        public IList<ItemConvertorDto> getAllConvertors()
        {
            IList<ItemConvertor> converterItems = dao.List();
            IList<ItemConvertorDto> converters = new List<ItemConvertorDto>();
            if (converterItems != null)
            {
                ItemConvertorDto convertor;
                foreach (ItemConvertor item in converterItems)
                {
                    convertor = item.TranslateTo<ItemConvertorDto>();
                    convertor.Product = this.prodService.findById(convertor.ProdId);
                    if (convertor.Product == null) convertor.Service = this.servService.getServiceById(convertor.ProdId);
                    if (convertor.ConvertType.Equals(InStoreType.ITEM_IN))
                    {
                        convertor.DestProduct = this.prodService.findById(convertor.Ref);
                        if (convertor.DestProduct == null) convertor.DestService = this.servService.getServiceById(convertor.Ref);
                    }
                    converters.Add(convertor);
                }
            }
            return converters;
        }
    }
}

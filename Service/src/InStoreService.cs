/*
 * Manages customers' in-store credit and point balances, the transaction log that records each
 * change, and pre-purchased items. Balance changes read the ClientInfo row, create it on first use
 * or add the amount to it, then build a transaction DTO with before and after amounts. They hand
 * that DTO to addTransaction, which stamps it and saves it through the transaction DAO. Item
 * operations mostly forward to the injected item service, and batch additions also log one
 * transaction per item. getTransactionItemById runs raw SQL whose column order RowToObj depends
 * on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dto;
using Dao;
using Common;
using Common.Util;
using Dao.Generic;

namespace Service {
    public class InStoreService : IInStoreService
    {

        private IInStoreTransactionDao _transacDao;
        public IInStoreTransactionDao transacDao {
            get { return _transacDao; }
            set { _transacDao = value; }
        }

        private IClientInfoDao _clientInfoDao;
        public IClientInfoDao clientInfoDao {
            get { return _clientInfoDao; }
            set { _clientInfoDao = value; }
        }

        private IPrePurchasedItemService _inStoreItemService;
        public IPrePurchasedItemService inStoreItemService {
            get { return _inStoreItemService; }
            set { _inStoreItemService = value; }
        }

        /// <summary>
        /// Shared select that joins each transaction to its payment and vender config. The left
        /// joins keep transactions that have neither, leaving PayType or VenderName null. RowToObj
        /// reads columns by index in this order, and the trailing space lets callers append a where
        /// clause directly.
        /// </summary>
        private string baseQry = "select i.id, i.custId, i.transactiontype, i.createdat, i.amount, p.transactiontype as PayType,i.venderid, vc.name as VenderName from instoretransaction i left join payment p on p.id = i.paymentid left join vendercfg vc on vc.id = i.venderid ";


        public void addTransaction(InStoreTransactionDto dto, string op)
        {
            // Converts the DTO to the entity, then sets the creation time to local server time and
            // the creator to the operator, overwriting whatever the DTO carried.
            InStoreTransaction trans = dto.TranslateTo<InStoreTransaction>();
            trans.CreatedAt = DateTime.Now;
            trans.CreatedBy = op;
            transacDao.Save(trans);
        }

        public IList<InStoreTransactionDto> getTransactionsByClientId(string custId)
        {
            // An empty DAO result yields an empty list, not null.
            IList<InStoreTransaction> transacs = transacDao.findByCustId(custId);
            List<InStoreTransactionDto> dtos = new List<InStoreTransactionDto>();

            foreach (InStoreTransaction tran in transacs)
            {
                dtos.Add(tran.TranslateTo<InStoreTransactionDto>());
            }

            return dtos;
        }


        public InStoreTransactionDto getTransactionById(string id)
        {
            InStoreTransaction transaction  = transacDao.Get(id);
            // Returns null rather than throwing when no transaction has this id.
            return  transaction == null ? null : transaction.TranslateTo<InStoreTransactionDto>();
        }

        public InStoreTransactionItem getTransactionItemById(string id)
        {
            // The 1=1 lets each further condition start with and. The id is bound as the named
            // parameter :id instead of being concatenated into the SQL.
            string sql = this.baseQry + "where 1=1 ";
            sql += "and i.id = :id ";

            IDictionary<string, object> prms = new Dictionary<string, object>();
            prms.Add("id", id);
            
            IList<InStoreTransactionItem> resLst = this.QryToItems(transacDao.QueryList(sql,prms));

            // Only a result of exactly one row is returned; zero rows, or several rows for one id,
            // yield null.
            if (resLst.Count == 1) return resLst[0];

            return null;
        }

        private IList<InStoreTransactionItem> QryToItems(IList<object[]> qry)
        {
            IList<InStoreTransactionItem> itemLst = new List<InStoreTransactionItem>();

            foreach (object[] row in qry)
            {
                itemLst.Add(this.RowToObj(row));
            }

            return itemLst;

        }

        private InStoreTransactionItem RowToObj(object[] row)
        {
            InStoreTransactionItem item = new InStoreTransactionItem();

            // Indexes follow baseQry's select list: 0 id, 1 custId, 2 transactiontype, 3
            // createdat, 4 amount, 5 PayType, 6 venderid, 7 VenderName. The as casts give null for
            // null or non-string values, the DateTime cast throws on a null createdat, and
            // Convert.ToDecimal turns a null amount into 0.
            item.Id = row[0] as string;
            item.CustId = row[1] as string;
            item.TransactionType = row[2] as string;
            item.CreatedAt = (DateTime)row[3];
            item.Amount = Convert.ToDecimal(row[4]);
            item.PaymentType = row[5] as string;
            item.VenderId = row[6] as string;
            item.VenderName = row[7] as string;

            return item;
        }


        [UnitOfWork]
        public InStoreTransactionDto updateCreditByCustId(string custId, decimal amount, string paymentId, string invoicdId, string msg, string op, string venderId)
        {
            // amountBefore stays 0 for a new client. A first top-up of 50 logs before 0 and after
            // 50, while an existing balance of 20 plus 50 logs before 20 and after 70, matching
            // the stored Credits.
            decimal amountBefore = new decimal(0);
            ClientInfo client = clientInfoDao.GetByClientId(custId);
            if (client == null)
            {
                // A first credit creates the client record with the amount as its balance and zero
                // points.
                client = new ClientInfo() { 
                    ClientId = custId,
                    Points = new decimal(0),
                    Credits = amount
                };
                clientInfoDao.Save(client);
            }
            else
            {
                amountBefore = client.Credits;
                client.Credits = client.Credits + amount;
                clientInfoDao.Update(client);
            }

            // record transaction 
            InStoreTransactionDto dto = new InStoreTransactionDto() { 
                Amount = amount,
                AmountBefore = amountBefore,
                AmountAfter = (amount + amountBefore),
                CustId = custId,
                Description = msg,
                PaymentId = paymentId,
                InvoiceId = invoicdId,
                TransactionType = InStoreType.CREDIT_IN,
                VenderId = venderId
            };

            addTransaction(dto, op);
            return getTransactionById(dto.Id);
        }

        public decimal getCreditsByCustId(string custId)
        {
            ClientInfo client = clientInfoDao.GetByClientId(custId);
            // A customer without a ClientInfo row reads as zero credits rather than null.
            return  client == null ? new decimal(0) : client.Credits;
        }

        [UnitOfWork]
        public void updatePointsByCustId(string custId, decimal amount, string invoicdId, string msg, string op)
        {
            // Works like updateCreditByCustId for points: a new client starts with the amount as
            // points and zero credits, an existing one has the amount added, and a POINT_IN entry
            // without payment or vender is logged.
            decimal amountBefore = new decimal(0);
            ClientInfo client = clientInfoDao.GetByClientId(custId);
            if (client == null)
            {
                client = new ClientInfo()
                {
                    ClientId = custId,
                    Points = amount,
                    Credits = new decimal(0)
                };
                clientInfoDao.Save(client);
                
            }
            else
            {
                amountBefore = client.Points;
                client.Points = client.Points + amount;
                clientInfoDao.Update(client);
            }

            // record transaction 
            InStoreTransactionDto dto = new InStoreTransactionDto()
            {
                Amount = amount,
                AmountBefore = amountBefore,
                AmountAfter = (amount + amountBefore),
                CustId = custId,
                Description = msg,
                InvoiceId = invoicdId,
                TransactionType = InStoreType.POINT_IN
            };

            addTransaction(dto, op);
        }

        public decimal getPointsByCustId(string custId)
        {
            ClientInfo client = clientInfoDao.GetByClientId(custId);
            return client == null ? new decimal(0) : client.Points;
        }

        /// <summary>
        /// The item methods below delegate straight to inStoreItemService, and only
        /// addBatchInStoreItems also writes transactions.
        /// </summary>
        public PrePurchasedItemDto getInStoreItemById(string id)
        {
            return inStoreItemService.getItemById(id);
        }

        public IList<PrePurchasedItemViewItem> findAllInStoreItemsByClientId(string clientId)
        {
            return inStoreItemService.findAllItemsByClientId(clientId);
        }

        public IList<PrePurchasedItemDto> findConsumableInStoreItemsByClientId(string clientId)
        {
            return inStoreItemService.findConsumableItemsByClientId(clientId);
        }

        public void deleteInStoreItemById(string id)
        {
            inStoreItemService.deleteItemById(id);
        }

        public void addBatchInStoreItems(IList<PrePurchasedItemDto> items, string venderId, string op)
        {
            // Items are stored first. Each item then gets its own ITEM_IN entry with Amount 1 and
            // AmountAfter 1 for its ClientId, so three items for one client write three entries.
            inStoreItemService.addBatchItems(items, op);
            foreach (PrePurchasedItemDto item in items)
            {
                InStoreTransactionDto dto = new InStoreTransactionDto()
                {
                    Amount = new decimal(1),
                    AmountAfter = new decimal(1),
                    CustId = item.ClientId,
                    TransactionType = InStoreType.ITEM_IN           
                };
                addTransaction(dto, op);
            }
        }

        public void updateInStoreItem(PrePurchasedItemDto item, string op)
        {
            inStoreItemService.updateItem(item, op);
        }
    }
}

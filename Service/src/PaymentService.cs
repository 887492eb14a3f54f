/*
 * Records payments against invoices and in-store credit, lists and searches them, and keeps the
 * table of payment methods. PayInvoice checks an amount against the invoice total and the sum
 * already paid, then calls makePayment. makePayment saves the payment and deducts the amount from
 * the client's credit when the method named by the transaction type is tied to in-store credit.
 * chargeInStoreCredit saves a payment with no invoice and adds the amount to the client's credit
 * instead. Searches run one SQL query built from baseQry plus optional filters, and each row is
 * mapped by position into a PaymentItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dao;
using Dto;
using Dao.Generic;
using Common.Util;
using Common;
using LiteDB;
using Resource = AppResource.SchedulerResource;


namespace Service {
    public class PaymentService : IPaymentService {

      public IPaymentDao paymentDao { get; set; }
      public IInvoiceService invoiceService { get; set; }
      public IApptService apptService { get; set; }
      public IPaymentMethodDao pMethodDao { get; set; }
      public IInStoreService inStoreService { get; set; }
      public IItemConvertorService itemConvertorService { get; set; }

      /// <summary>
      /// Returns null for an unknown id, otherwise the entity translated to a DTO.
      /// </summary>
      public PaymentDto findById(string id) { 
        Payment pay = paymentDao.Get(id);
        return pay == null ? null : pay.TranslateTo<PaymentDto>();
      }

      /// <summary>
      /// Never returns null: with no payments, or a null list from the DAO, the result is an empty
      /// list.
      /// </summary>
      public List<PaymentDto> findByInvoiceId(string id) {
        List<PaymentDto> payments = new List<PaymentDto>();
        IList<Payment> payList = paymentDao.FindByInvoiceId(id);
        if (payList != null) {
          foreach (Payment pay in payList) {
            payments.Add(pay.TranslateTo<PaymentDto>());
          }
        }
        return payments;
      }

      /// <summary>
      /// Reads the paid amount from invoice_paid with a bound parameter. An empty id or a missing
      /// row gives 0, so an invoice with no payments counts as nothing paid.
      /// </summary>
      public decimal getInvoicePaymentSum(string invoiceId) {
        if (string.IsNullOrEmpty(invoiceId))
          return 0;
        string qry = "select paid from invoice_paid where id = :invoiceId";
        Dictionary<String, object> values = new Dictionary<String, object>();
        values.Add("invoiceId", invoiceId);
        IList<object> result = paymentDao.QuerySingleColumn(qry, values);
        if (result == null || result.Count == 0)
          return 0;
        return Convert.ToDecimal(result[0]);
      }




      [UnitOfWork]
      public string makePayment(string clientId, string invoiceId, decimal amount, string transactionType,
                      DateTime transactionDate, string note, string op, String venderId) {

        // The payment is filled from the arguments, with CreatedAt set to now; TransactionDate is
        // the caller's date and may differ from it.
        Payment pay = new Payment();
        pay.AccountId = clientId;
        pay.Amount = amount;
        pay.CreatedAt = DateTime.Now;
        pay.CreatedBy = op;
        pay.InvoiceId = invoiceId;
        pay.Note = note;
        pay.TransactionType = transactionType;
        pay.TransactionDate = transactionDate;
        pay.VenderId = venderId;

        // create a new record first, add the amount to Payment table
        String paymentId = paymentDao.Save(pay);
        // If transaction type == instore-credit, 
        // update client's In-store transaction table

        IList<PaymentMethodDto> allMethods = getAllPaymentMethods();
        // A payment uses in-store credit when some configured method has a Name equal to
        // transactionType and an AssoTo equal to the CREDIT_IN name; without such a match the
        // payment is only saved.
        if (allMethods != null) {
          foreach (PaymentMethodDto method in allMethods) {
            if (method.Name.Equals(transactionType)
                && InStoreType.CREDIT_IN.ToString().Equals(method.AssoTo)) {
              // check if it's still available
              if (amount > inStoreService.getCreditsByCustId(clientId)) {
                // The balance is checked after the payment row is saved. Example: with 50 in
                // credit, an amount of 60 throws here, while 30 goes on to the deduction.
                throw new Exception(Resource.Msg_InSuffcient_InStoreCredit);
              }
              // The amount is passed negated, so 30 becomes -30. The deduction is linked to the
              // saved payment and the invoice and labelled with the invoice number looked up by
              // id.
              inStoreService.updateCreditByCustId(
                              clientId, 
                              amount * -1, 
                              paymentId, 
                              invoiceId,
                              Resource.C_Invoice + " #" + invoiceService.findInvoiceNoById(invoiceId),
                              op, 
                              venderId);
              // Only the first matching method is acted on, so credit is deducted at most once per
              // payment.
              break;
            }
          }
        }
        return paymentId;
      }


      [UnitOfWork]
      public InStoreTransactionDto chargeInStoreCredit(string clientId, decimal amount, string transactionType,
                  DateTime transactionDate, string note, string op, String venderId) {
        // Step 1. Add a new payment item
        Payment pay = new Payment();
        // No InvoiceId is set here, because this payment buys credit rather than settling an
        // invoice.
        pay.AccountId = clientId;
        pay.Amount = amount;
        pay.CreatedAt = DateTime.Now;
        pay.CreatedBy = op;
        pay.Note = note;
        pay.TransactionType = transactionType;
        pay.TransactionDate = transactionDate;
        pay.VenderId = venderId;

        // The payment is saved first so its id can be linked to the credit transaction. That
        // transaction adds the positive amount with no invoice and puts transactionType where
        // makePayment passes the invoice label.
        String paymentId = paymentDao.Save(pay);
        // Step 2. update in-store tran
        return inStoreService.updateCreditByCustId(
                                    clientId, 
                                    amount,
                                    paymentId, 
                                    null,
                                    transactionType,
                                    op, 
                                    venderId);
      }

      [UnitOfWork]
      public string PayInvoice(string invoiceId, string accountId, decimal amount, string paymentType,
                              DateTime paymentDate, string paymentNote, string op, String venderId) {
        // A zero amount is rejected before any lookup.
        if (amount == 0)
          throw new Exception(Resource.ErrMsg_Payment_Zero);

        decimal invoiceTotal = invoiceService.getInvoiceTotal(invoiceId);
        // A total of 0 is rejected, and getInvoiceTotal also returns 0 for an unknown invoice.
        if (invoiceTotal <= 0) {
          throw new Exception(Resource.ErrMsg_Payment_InvoiceExist + " [" + invoiceId + "]");
        }

        decimal paymentSum = getInvoicePaymentSum(invoiceId);
        // The new amount may bring the paid sum up to the total but not past it. Example: total
        // 100, already paid 70, amount 40 gives 110 and throws with the remaining 30 formatted as
        // currency; an amount of 30 passes.
        if (invoiceTotal < paymentSum + amount) {
          throw new Exception(Resource.ErrMsg_Payment_PayingMuchMax + 
                        "[" + string.Format("{0:C}", (invoiceTotal - paymentSum)) + "]");
        }

        // makePayment does the saving and any in-store credit deduction.
        return makePayment(accountId, invoiceId, amount, paymentType, paymentDate, paymentNote, op, venderId);
      }


///////////////////////////////////////////////////////////////////////////////
//      Payment search and list
//
      private string baseQry =
                "select p.id, i.id as InvoiceId, i.invoiceno, "
                + "p.accountid, c.firstname,c.lastname,c.patientno, p.amount, "
                + "p.transactiontype, p.transactiondate, p.createdat, p.createdby, "
                + "p.updatedat, p.updatedby, p.Note, p.venderId, vc.name as VenderName "
                + "from Payment p left join VenderCfg vc on p.VenderId = vc.id "
                + "left join Invoice i on p.invoiceid = i.id left join Client c on c.id = p.accountid ";

      /// <summary>
      /// Builds on baseQry, whose column order is what RowToObj reads by index. Its left joins keep
      /// payments that have no invoice, client or vender row.
      /// </summary>
      public IList<PaymentItem> search(DateTime? startDate, DateTime? endDate,
                        string customerName, string customerId, string op, string venderId
                      ) {
        // The 1=1 clause lets every optional filter be appended with a leading and.
        string qry = baseQry + "where 1=1 ";
        if (startDate != null) {
          qry += "and p.TransactionDate >= :startDate ";
        }
        if (endDate != null) {
          // The bound is exclusive, but the value bound to it is the day after endDate, so
          // payments on the end day itself are included.
          qry += "and p.TransactionDate < :endDate ";
        }
        if (!string.IsNullOrEmpty(venderId)) {
          qry += "and p.venderId = :venderId ";
        }
        // The name and patient number filters are ORed inside one parenthesised group, so a
        // payment matches when either the name or the number matches.
        if (!String.IsNullOrEmpty(customerName) || !String.IsNullOrEmpty(customerId)) {
          qry += "and ( ";
          if (!string.IsNullOrEmpty(customerName)) {
            qry += "UPPER(c.FirstName) Like :firstName or UPPER(c.LastName) like :lastName ";
            if (!string.IsNullOrEmpty(customerId))
              qry += "or ";
          }
          if (!string.IsNullOrEmpty(customerId))
            qry += "UPPER(c.PatientNo) like :patientNo ";
          qry += ") ";
        }
        qry += "Order By p.TransactionDate ";

        // Each parameter is added under exactly the condition that added its placeholder, so the
        // names in the query and in the dictionary stay in step.
        Dictionary<String, object> values = new Dictionary<String, object>();
        if (startDate != null) {
          // hbm file associate object type with default type converter. 
          //  For DateTime, we mask away time portion, i.e. create a new date with hour, minute and second reset to 0.
          values.Add("startDate", startDate.Value.Date);  
        }
        if (endDate != null) {
          // Example: an end date at 3 PM becomes midnight at the start of the next day, which
          // covers the whole end day.
          values.Add("endDate", endDate.Value.Date.AddDays(1));
        }
        if (!string.IsNullOrEmpty(venderId)) {
          values.Add("venderId", venderId);
        }
        if (!string.IsNullOrEmpty(customerName)) {
          // Both sides are uppercased and the term is wrapped in %, so the match is a
          // case-insensitive substring search; the same pattern is tried on first and last name.
          values.Add("firstName", "%" + customerName.ToUpper() + "%");
          values.Add("lastName", "%" + customerName.ToUpper() + "%");
        }
        if (!string.IsNullOrEmpty(customerId)) {
          values.Add("patientNo", "%" + customerId.ToUpper() + "%");
        }

        return QryToItems(paymentDao.QueryList(qry, values));
      }

      /// <summary>
      /// Maps every row in order; the result is empty when the query returns no rows.
      /// </summary>
      private IList<PaymentItem> QryToItems(IList<object[]> qry) {
        IList<PaymentItem> payItems = new List<PaymentItem>();
        foreach (object[] row in qry) {
          payItems.Add(RowToObj(row));
        }
        return payItems;
      }
      /// <summary>
      /// Indexes 0 to 16 follow the column order of baseQry, so adding or moving a column there
      /// needs the same change here.
      /// </summary>
      private PaymentItem RowToObj(object[] row) {
        PaymentItem payItem = new PaymentItem();
        payItem.Id = row[0] as string;
        payItem.InvoiceId = row[1] as string;
        // Convert.ToInt32 turns a null invoice number, which comes from a payment with no invoice,
        // into 0.
        payItem.InvoiceNo = Convert.ToInt32(row[2]);
        payItem.AccountId = row[3] as string;
        // A payment without an account id is shown under the resource's unknown label instead of a
        // name.
        if (String.IsNullOrEmpty(payItem.AccountId))
          payItem.AccountName = Resource.C_UNKNOWN;
        else // to "firstname, lastname (PatientNo)"
          payItem.AccountName = row[4] as string + ", " + row[5] + " (" + row[6] + ")";
        payItem.Amount = Convert.ToDecimal(row[7]);
        payItem.TransactionType = row[8] as string;
        payItem.TransactionDate = (DateTime)row[9];
        payItem.CreatedAt = (DateTime)row[10];
        payItem.CreatedBy = row[11] as string;
        // The cast is to a nullable DateTime, so a payment that was never updated keeps UpdatedAt
        // empty.
        payItem.UpdatedAt = (DateTime?)row[12];
        payItem.UpdatedBy = row[13] as string;
        payItem.Note = row[14] as string;
        payItem.VenderId = row[15] as string;
        payItem.VenderName = row[16] as string;

        return payItem;
      }

      /// <summary>
      /// Only TransactionType and Note change, along with the update stamp; amount, invoice,
      /// account and dates keep their stored values. An unknown id throws.
      /// </summary>
      public void updatePayment(PaymentDto paymentDto, string op) {
        Payment payment = paymentDao.Get(paymentDto.Id);
        if (payment == null)
          throw new Exception("Payment record not found.");
        payment.TransactionType = paymentDto.TransactionType;
        payment.Note = paymentDto.Note;
        payment.UpdatedAt = DateTime.Now;
        payment.UpdatedBy = op;

        paymentDao.Update(payment);
      }



      /// <summary>
      /// Returns an empty list rather than null when the DAO yields nothing.
      /// </summary>
      public IList<PaymentMethodDto> getAllPaymentMethods() {
        List<PaymentMethodDto> methods = new List<PaymentMethodDto>();
        IList<PaymentMethod> cfgs = pMethodDao.List();
        if (cfgs != null) {
          foreach (PaymentMethod cfg in cfgs)
            methods.Add(cfg.TranslateTo<PaymentMethodDto>());
        }
        return methods;
      }
      [UnitOfWork]
      public void updatePaymentMethods(IList<PaymentMethodDto> data, string op) {
        // All names are checked before anything is deleted, so one missing name throws and leaves
        // the stored methods untouched.
        foreach (PaymentMethodDto cfg in data) {
          if (String.IsNullOrEmpty(cfg.Name)) {
            throw new Exception(Resource.Err_Name_Is_Missing);
          }
        }
        // The table is replaced wholesale: every existing method is deleted and each entry in data
        // is inserted anew. An empty list therefore leaves no methods, and any method left out of
        // data is removed.
        String qry = "Delete from PaymentMethod ";
        pMethodDao.RunQueryWithTrans(qry);

        foreach (PaymentMethodDto cfg in data) {
          // Only the listed fields are copied, and makePayment later matches on Name and AssoTo.
          PaymentMethod method = new PaymentMethod();
          method.Name = cfg.Name;
          method.Label = cfg.Label;
          method.IsEnabled = cfg.IsEnabled;
          method.DoReceive = cfg.DoReceive;
          method.BkColor = cfg.BkColor;
          method.AssoTo = cfg.AssoTo;
          pMethodDao.Save(method);
        }
      }
    }
}

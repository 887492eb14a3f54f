/*
 * Reads and writes invoices, each an Invoice header with InvoiceLine rows that carry
 * InvoiceTaxItem rows, copying between the stored entities and their DTOs with PopulateWith.
 * createNewInvoice and the id-list createInvoice turn each sale record into one line and refuse
 * records that are already invoiced. They then pass the built DTO to the DTO-based createInvoice,
 * which stamps and saves the header and then its lines. Lookups go from a sale record or an order
 * to an invoice line, and then to the full invoice. Deletion removes tax items, lines and header
 * in that order and records the old invoice through the track item service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dto;
using Dao;
using Dao.Generic;
using Common;
using Common.Util;
using Resource = AppResource.SchedulerResource;

namespace Service {
  public class InvoiceService : IInvoiceService {


    public IAppSettingDao settingDao { get; set; }
    public IInvoiceDao invoiceDao { get; set; }
    public IInvoiceLineDao invoiceLineDao { get; set; }
    public ISaleRecordService saleService { get; set; }
    public IApptService apptService { get; set; }
    public IClientService clientService { get; set; }
    public IMyServService myServService { get; set; }
    public IResourceService resourceService { get; set; }
    public ITrackItemService trackItemService { get; set; }


    /// <summary>
    /// Finds the invoice line whose RefId is the given sale record id and returns the whole invoice
    /// that line belongs to, or null when no line refers to that record.
    /// </summary>
    public InvoiceDto findByRefId(string refId) {
      InvoiceLine il = invoiceLineDao.FindByRefId(refId);
      return il == null ? null : findByInvoiceId(il.InvoiceId);
    }

    public InvoiceDto findByOrderId(string orderId) {
      if (string.IsNullOrEmpty(orderId))
        return null;
      // The join goes from each invoice line to its sale record by RefId, so an order reaches an
      // invoice through any of its invoiced sale records; when several rows match, only the first
      // returned id is used.
      string qry = "select il.invoiceid from invoiceline il left join salerecord sr on sr.id = il.refid where sr.orderid = :orderId";
      Dictionary<String, object> values = new Dictionary<String, object>();
      values.Add("orderId", orderId);
      IList<object> result = invoiceDao.QuerySingleColumn(qry, values);
      if (result == null || result.Count == 0)
        return null;
      string invoiceId = result[0] as string;
      return findByInvoiceId(invoiceId);
    }

    /// <summary>
    /// Returns the id of the invoice that already holds this sale record, or null when the record
    /// is on no invoice; createInvoice refuses a record when this is non-null.
    /// </summary>
    private String hasInvoice(string saleRecordId) {
      InvoiceLine line = invoiceLineDao.FindByRefId(saleRecordId);
      if (line == null)
        return null;
      return line.InvoiceId;
    }

    /// <summary>
    /// Builds the full DTO tree: the header fields, then every line, then each line's tax items. A
    /// line with no tax items still gets an empty TaxItems list, never null, and an unknown id
    /// gives null.
    /// </summary>
    public InvoiceDto findByInvoiceId(string id) {
      Invoice invoice = invoiceDao.Get(id);
      if (invoice == null)
        return null;

      // 1- IDto
      InvoiceDto invoiceDto = new InvoiceDto();
      invoiceDto.PopulateWith<InvoiceDto, Invoice>(invoice);
      // 2 - A List of invoice dtos
      IList<InvoiceLine> invLines = invoiceLineDao.FindByInvoiceId(invoice.Id);
      invoiceDto.Lines = new List<InvoiceLineDto>();
      foreach (InvoiceLine invLine in invLines) {
        InvoiceLineDto lineDto = new InvoiceLineDto();
        lineDto.PopulateWith<InvoiceLineDto, InvoiceLine>(invLine);
        lineDto.TaxItems = new List<InvoiceTaxItemDto>();
        if (invLine.TaxItems != null) {
          foreach (InvoiceTaxItem tItem in invLine.TaxItems) {
            InvoiceTaxItemDto taxItem = new InvoiceTaxItemDto();
            taxItem.PopulateWith<InvoiceTaxItemDto, InvoiceTaxItem>(tItem);
            lineDto.TaxItems.Add(taxItem);
          }
        }
        invoiceDto.Lines.Add(lineDto);
      }

      return invoiceDto;
    }

    /// <summary>
    /// Builds the same DTO tree as findByInvoiceId, but locates the header by its invoice number
    /// instead of its id.
    /// </summary>
    public InvoiceDto findByInvoiceNo(int invoiceNo) {
      Invoice invoice = invoiceDao.FindByNo(invoiceNo);
      if (invoice == null)
        return null;

      // 1- IDto
      InvoiceDto invoiceDto = new InvoiceDto();
      invoiceDto.PopulateWith<InvoiceDto, Invoice>(invoice);
      // 2 - A List of invoice dtos
      IList<InvoiceLine> invLines = invoiceLineDao.FindByInvoiceId(invoice.Id);
      invoiceDto.Lines = new List<InvoiceLineDto>();
      foreach (InvoiceLine invLine in invLines) {
        InvoiceLineDto lineDto = new InvoiceLineDto();
        lineDto.PopulateWith<InvoiceLineDto, InvoiceLine>(invLine);
        lineDto.TaxItems = new List<InvoiceTaxItemDto>();
        if (invLine.TaxItems != null) {
          foreach (InvoiceTaxItem tItem in invLine.TaxItems) {
            InvoiceTaxItemDto taxItem = new InvoiceTaxItemDto();
            taxItem.PopulateWith<InvoiceTaxItemDto, InvoiceTaxItem>(tItem);
            lineDto.TaxItems.Add(taxItem);
          }
        }
        invoiceDto.Lines.Add(lineDto);
      }

      return invoiceDto;
    }

    [UnitOfWork]
    public String createNewInvoice(string saleId, string op, String venderId) {
      // The sale record's OrderId is used as the appointment id, and that appointment's client
      // becomes both ship-to and bill-to of the new invoice.
      SaleRecordDto saleDto = saleService.getSaleItemById(saleId);
      ApptDto appt = apptService.getApptById(saleDto.OrderId);

      List<string> itemIds = new List<string> { saleDto.Id };
      // If the sale record is already on a valid invoice, that invoice's id is returned and
      // nothing new is created.
      InvoiceDto invoice = findByRefId(saleId);
      if (invoice != null && invoice.IsValid)
        return invoice.Id;

      return createInvoice(itemIds, appt.ClientId, appt.ClientId, op, venderId);
    }

    [UnitOfWork]
    public string createInvoice(InvoiceDto dto, string op) {
    // 1 - Go ahead to create a new invoice now. Set default properties
      Invoice invoice = new Invoice();
      // The stamps are written onto the DTO before PopulateWith so they reach the entity; any
      // CreatedAt, BillingDate or CreatedBy the caller set is overwritten with the current time
      // and op.
      dto.CreatedAt = DateTime.Now;
      dto.BillingDate = DateTime.Now;
      dto.CreatedBy = op;
      invoice.PopulateWith<Invoice, InvoiceDto>(dto);
      // IsValid is forced to true after the copy, whatever the DTO held.
      invoice.IsValid = true;
      // The header is saved before its lines, and each line then takes invoice.Id as its
      // InvoiceId.
      invoiceDao.Save(invoice);
    // 2 - save all the lines
      foreach (InvoiceLineDto iLineDto in dto.Lines) {
        InvoiceLine line = new InvoiceLine();
        line.PopulateWith<InvoiceLine, InvoiceLineDto>(iLineDto);
        line.InvoiceId = invoice.Id;
        // Tax items are rebuilt from the line DTO and attached to the line entity, which is then
        // saved together with them.
        line.TaxItems = new List<InvoiceTaxItem>();
        if (iLineDto.TaxItems != null) {
          foreach (InvoiceTaxItemDto taxItemDto in iLineDto.TaxItems) {
            InvoiceTaxItem taxItem = new InvoiceTaxItem();
            taxItem.PopulateWith<InvoiceTaxItem, InvoiceTaxItemDto>(taxItemDto);
            taxItem.InvoiceLineId = line.Id;
            line.TaxItems.Add(taxItem);
          }
        }
        invoiceLineDao.Save(line);
      }
      return invoice.Id;
 
    }

    [UnitOfWork]
    public void deleteInvoice(string invoiceId, String comments, string op) {
      // The id is inlined into all three SQL statements as a quoted literal rather than bound as a
      // parameter.
      string idLiteral = ToSqlLiteral(invoiceId);
      string queryTaxItem = "delete from invoicetaxitem iti where iti.invoicelineid in " 
                                + "(select il.Id from invoiceline il where il.invoiceid = " + idLiteral + ")";

      string queryLines = "delete from InvoiceLine il where il.InvoiceId = " + idLiteral;

      string queryInvoice = "delete from Invoice i where i.Id = " + idLiteral;

    // Update Track table. Get old findInvoiceById
      InvoiceDto invoice = findByInvoiceId(invoiceId);
      if (invoice == null)
        return;
      // Tax items go first, then lines, then the header, so no row is removed while rows pointing
      // at it still exist.
      invoiceDao.RunQueryWithTrans(queryTaxItem);
      invoiceDao.RunQueryWithTrans(queryLines);
      invoiceDao.RunQueryWithTrans(queryInvoice);
      trackItemService.addTrackItem(invoice, comments, op);
    }

    /// <summary>
    /// Wraps the value in single quotes and doubles each embedded quote, so ab'c becomes 'ab''c';
    /// null becomes the empty literal ''.
    /// </summary>
    private static string ToSqlLiteral(string value) {
      return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
    }

    public int findInvoiceNoById(string id) {
      return invoiceDao.Get(id).InvoiceNo;
    }

    /// <summary>
    /// Builds one line per sale record, each with the record's quantity and unit price. It throws
    /// as soon as any record is already on an invoice, before anything is saved.
    /// </summary>
    [UnitOfWork]
    public string createInvoice(
                                 IList<string> itemIds,
                                 string shipTo,
                                 string billTo,
                                 string op,
                                 String venderId) {
      InvoiceDto dto = new InvoiceDto();
      dto.IsValid = true;
      dto.BillTo = billTo;
      dto.ShipTo = shipTo;
      dto.VenderId = venderId;
      foreach (string itemId in itemIds) {
        // The sale record is fetched before the invoice check so its RecordNo can go into the
        // error message.
        SaleRecordDto saleItemDto = saleService.getSaleItemById(itemId);
        if(hasInvoice(itemId) != null)
          throw new Exception(Resource.ErrMsg_Invoice_Exist + "[" + saleItemDto.RecordNo + "]");
        InvoiceLineDto lineDto = new InvoiceLineDto {
          RefId = itemId,
          Qty = saleItemDto.Qty,
          Unit = saleItemDto.UnitPrice,
        };
        lineDto.Name = saleItemDto.ProductName;
        lineDto.Description = saleItemDto.ProductInfo;

        // We need to convert tax to invoice-specific data type. No biggie
        if (saleItemDto.TaxItems != null) {
          lineDto.TaxItems = new List<InvoiceTaxItemDto>();
          foreach (SaleRecordTaxItemDto saleTaxItem in saleItemDto.TaxItems) {
            lineDto.TaxItems.Add(new InvoiceTaxItemDto {
              InvoiceLineId = lineDto.Id, Name = saleTaxItem.Name, TaxValue = saleTaxItem.TaxValue, Amount = saleTaxItem.Amount
            });
          }
        }
        dto.addLine(lineDto);
      }
      // 3 - create an invoice and save it
      return createInvoice(dto, op);
    }

    /// <summary>
    /// Reads the total from invoice_total with a bound parameter. An empty id or a missing row
    /// gives 0, which PayInvoice treats as no payable invoice.
    /// </summary>
    public decimal getInvoiceTotal(string invoiceId) {
      if (string.IsNullOrEmpty(invoiceId))
        return 0;
      string qry = "select total from invoice_total where id = :invoiceId";
      Dictionary<String, object> values = new Dictionary<String, object>();
      values.Add("invoiceId", invoiceId);
      IList<object> result = invoiceDao.QuerySingleColumn(qry, values);
      if (result == null || result.Count == 0)
        return 0;
      return Convert.ToDecimal(result[0]);
    }

    /// <summary>
    /// Returns the invoice's ShipTo, or null for an unknown id.
    /// </summary>
    public string getShipTo(string invoiceId) {
      Invoice invoice = invoiceDao.Get(invoiceId);
      return invoice == null ? null : invoice.ShipTo;
    }


  }
}

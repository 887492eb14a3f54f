/*
 * Takes billing through the server's events: closed appointments leave sale records, sale records
 * or appointment ids become invoices, payments and in-store credit settle them, and inventory
 * transactions and item convertors change stock and prepaid items. Helpers create a customer, a
 * staff column, a tax, a service and a product; CloseAppt books, checks in and closes an
 * appointment to get a sale record, and Invoiced turns that record into an invoice. Every amount
 * asserted follows from fixed inputs, such as a 120 fee with 10% tax giving 132. The rule tests
 * check that refused requests change nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppEvent.Event;
using AppEvent.Result;
using AppResource;
using Common;
using Dto;
using Xunit;

using static Tests.Events;

namespace Tests
{
    /// <summary>
    /// Shares the "db" collection's single fixture with the other test classes, run one at a time,
    /// so lists and searches also hold other tests' rows and results are picked out by id.
    /// </summary>
    [Collection("db")]
    public class E14_E20_BillingEventTests
    {
        readonly DbFixture db;

        public E14_E20_BillingEventTests(DbFixture db)
        {
            this.db = db;
        }

        /// <summary>
        /// The last name is always "Payer", which E14 reads back as the start of the bill-to name.
        /// </summary>
        static string NewCust()
        {
            var c = new ClientDto { FirstName = U("Bill"), LastName = "Payer", VenderId = Vender() };
            Ok<CustEventResult>(new CustEvent(CustEvent.Create) { Cust = c, Op = "admin" });
            return c.Id;
        }

        /// <summary>
        /// The staff member is a column whose RateType and HourRate decide the commission on a
        /// closed appointment, as Rule_CommissionFollowsStaffRateType shows.
        /// </summary>
        static string NewStaff(ResourceRateType rateType, int rate)
        {
            var r = new ResourceInfoDto { LastName = U("Staff"), RateType = rateType.ToString(), HourRate = rate, IsActive = true, VenderId = Vender() };
            Ok<ColumnEventResult>(new ColumnEvent(ColumnEvent.Merge) { Item = r, TimeSpans = new List<TimeSpanInfoDto>(), Op = "admin" });
            return r.Id;
        }

        /// <summary>
        /// Returns the new tax item's id; NewService takes such ids, several of them joined by
        /// commas.
        /// </summary>
        static string NewTax(decimal percent)
        {
            var t = new TaxItemDto { Name = U("Tax"), TaxValue = percent };
            Ok<TaxItemEventResult>(new TaxItemEvent(TaxItemEvent.Merge) { TaxItem = t, Op = "admin" });
            return t.Id;
        }

        /// <summary>
        /// The service lasts 90 minutes, the same as CloseAppt's slot; no category is passed here,
        /// unlike E10.
        /// </summary>
        static ServiceDto NewService(decimal fee, string taxs)
        {
            var s = new ServiceDto { Name = U("Cut"), Fee = fee, Duration = 90, IsActive = true, Taxs = taxs };
            Ok<MyServEventResult>(new MyServEvent(MyServEvent.Merge) { Service = s, Op = "admin" });
            return s;
        }

        /// <summary>Books, checks in and closes an appointment (90 minutes) as the client does; returns the sale record id.</summary>
        static string CloseAppt(string custId, string staffId, ServiceDto serv, out string apptId)
        {
            // Every call books today at 10:00, so IgnoreConflict is set to let the many bookings
            // in this class share the slot.
            var start = DateTime.Today.AddHours(10);
            var appt = new ApptItem
            {
                ClientId = custId, ResourceId = staffId, ServiceId = serv.Id, ServiceName = serv.Name, Fee = serv.Fee,
                StartTime = start, EndTime = start.AddMinutes(90), Status = ApptStatus.NEW, VenderId = Vender()
            };
            // The appointment's id exists before the merge, so it can be handed out for later
            // lookups by appointment or order id.
            apptId = appt.Id;
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.Merge) { Appt = appt, IgnoreConflict = true, Op = "admin" });
            Ok<ApptEventResult>(new ApptEvent(ApptEvent.CheckIn) { Id = appt.Id, Op = "admin" });
            // Close comes after CheckIn because a NEW appointment cannot be closed, as
            // Rules_IllegalStatusChangesAreFaults shows.
            return Ok<ApptEventResult>(new ApptEvent(ApptEvent.Close) { Id = appt.Id, Op = "admin" }).SaleRecordId;
        }

        /// <summary>A customer with one closed 120.00 appointment (10% tax) invoiced to them; returns the invoice.</summary>
        static InvoiceDto Invoiced(out string custId, out string apptId)
        {
            custId = NewCust();
            // Hourly staff at 20 and a 120 service with a 10% tax make an invoice total of 120 +
            // 12 = 132, the figure the payment tests work from.
            string saleId = CloseAppt(custId, NewStaff(ResourceRateType.HOURLY, 20), NewService(120, NewTax(10)), out apptId);
            var made = Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.CreateInvoceFromSaleRecords)
            {
                SaleRecordIds = new List<string> { saleId }, ShipTo = custId, BillTo = custId, VenderId = Vender(), Op = "admin"
            });
            // The created invoice DTO sits one level down, at Invoice.Invoice.
            return made.Invoice.Invoice;
        }

        /// <summary>Invoices Shampoo x3 at 15 with 5% GST and Gel x1 at 12 (57.00 + 2.25 tax); returns the invoice id.</summary>
        internal static string InvoicedUnits(string billTo, string shipTo, string venderId)
        {
            var shampoo = new SaleRecordDto { ProductName = "Shampoo", UnitPrice = 15, Qty = 3, ClientId = shipTo, VenderId = venderId };
            // Only the shampoo line is taxed: 5% of 3 x 15 = 45 is 2.25, and the untaxed gel adds
            // 12, for the 59.25 E14 expects.
            shampoo.AddTax("GST", 5);
            var gel = new SaleRecordDto { ProductName = "Gel", UnitPrice = 12, Qty = 1, ClientId = shipTo, VenderId = venderId };
            return Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.Create)
            {
                SaleRecords = new List<SaleRecordDto> { shampoo, gel }, ShipTo = shipTo, BillTo = billTo, VenderId = venderId, Op = "admin"
            }).Id;
        }

        /// <summary>
        /// Builds a payment event without sending it, so a test can pass it to either Ok or Fault;
        /// the vender is taken from the invoice.
        /// </summary>
        static PaymentEvent Pay(InvoiceDto inv, string custId, decimal amount, string type)
        {
            return new PaymentEvent(PaymentEvent.Pay) { InvoiceId = inv.Id, AccountId = custId, Amount = amount, PayType = type, VenderId = inv.VenderId, Op = "admin" };
        }

        /// <summary>
        /// Asks for the named invoice list over today only and returns this invoice's row, or null
        /// when the invoice is not in that list, which tests use to see an invoice leave or join a
        /// list.
        /// </summary>
        static InvoiceItem Listed(string listName, string invoiceId)
        {
            var r = Ok<InvoiceEventResult>(new InvoiceEvent(listName) { StartDate = DateTime.Today, EndDate = DateTime.Today });
            return r.InvoiceItems.FirstOrDefault(i => i.Id == invoiceId);
        }

        [Fact]
        public void E14_InvoiceFromClosedApptFoundByNoWithBalance()
        {
            string custId, apptId;
            var inv = Invoiced(out custId, out apptId);
            Assert.Single(inv.Lines);
            Assert.Equal(custId, inv.BillTo);

            // The invoice is found by number, by the appointment it came from, and in today's
            // lists, always with the same id.
            var byNo = Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.FindByInvoiceNo) { InvoiceNo = inv.InvoiceNo }).InvoiceDto;
            Assert.Equal(inv.Id, byNo.Id);
            var byAppt = Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.FindByAppt) { ApptId = apptId }).Invoice;
            Assert.Equal(inv.Id, byAppt.Invoice.Id);
            Assert.Equal(custId, byAppt.BillTo.Id);
            Assert.Single(byAppt.SaleRecords);

            // With nothing paid, the balance equals the 132 total.
            var item = Listed(InvoiceEvent.GetItemWithBalance, inv.Id);
            Assert.Equal(132m, item.Total);
            Assert.Equal(132m, item.Balance);
            Assert.NotNull(Listed(InvoiceEvent.GetAllInvoiceItem, inv.Id));

            // Lines of several units, billed to one customer and shipped to another.
            var archer = new ClientDto { FirstName = "Ann", LastName = U("Archer"), VenderId = Vender() };
            Ok<CustEventResult>(new CustEvent(CustEvent.Create) { Cust = archer, Op = "admin" });
            var units = Listed(InvoiceEvent.GetAllInvoiceItem, InvoicedUnits(custId, archer.Id, Vender()));
            Assert.Equal(59.25m, units.Total);
            Assert.StartsWith("Payer, ", units.BillToName);
            Assert.StartsWith(archer.LastName + ", Ann", units.ShipToName);

            // No invoice found: no vender, so no logo either.
            Assert.Null(Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.Find) { InvoiceId = "none", NeedLogo = true }).Invoice.Invoice);
            // An invoice of a branch with no settings: the answer comes at once, not after the 8 s wait.
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // Unlike the other invoices, this one is made under U("v") rather than Vender();
            // found.Msg is shown if the reply takes 8000 ms or more.
            var found = DbFixture.Send(new InvoiceEvent(InvoiceEvent.Find) { InvoiceId = InvoicedUnits(custId, custId, U("v")) });
            Assert.True(watch.ElapsedMilliseconds < 8000, found.Msg);
        }

        [Fact]
        public void E15_PaymentPaysInvoiceAndMethodsUpdate()
        {
            string custId, apptId;
            var inv = Invoiced(out custId, out apptId);
            // Paying 32 of 132 leaves 100 owed and keeps the invoice out of the paid list; the
            // second payment of 100 brings the balance to 0, moving it from the balance list to
            // the paid list with 132 paid.
            string payId = Ok<PaymentEventResult>(Pay(inv, custId, 32, "CASH")).Id;
            Assert.Equal(100m, Listed(InvoiceEvent.GetItemWithBalance, inv.Id).Balance);
            Assert.Null(Listed(InvoiceEvent.GetPaidItem, inv.Id));

            Ok<PaymentEventResult>(Pay(inv, custId, 100, "CHEQUE"));
            Assert.Null(Listed(InvoiceEvent.GetItemWithBalance, inv.Id));
            Assert.Equal(132m, Listed(InvoiceEvent.GetPaidItem, inv.Id).Paid);
            Assert.Equal(2, Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.Find) { InvoiceId = inv.Id }).Payments.Count);

            // The payment is edited from the DTO the server returned, and the new note is seen
            // through a date search rather than FindById.
            var pay = Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.FindById) { PaymentId = payId }).Payment;
            pay.Note = "corrected";
            Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.UpdatePayment) { Payment = pay, Op = "admin" });
            var found = Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.Search) { StartDate = DateTime.Today, EndDate = DateTime.Today }).PaymentItems;
            Assert.Equal("corrected", found.Single(p => p.Id == payId).Note);

            // After INSTORE is tied to CREDIT_IN, the reloaded list must have the same number of
            // methods, so the update rewrites the methods instead of adding new ones.
            var methods = Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.LoadPaymentMethods)).PaymentMethods.ToList();
            Assert.Contains(methods, m => m.Name == "INSTORE");
            methods.Single(m => m.Name == "INSTORE").AssoTo = InStoreType.CREDIT_IN.ToString();
            Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.UpdatePaymentMethods) { PaymentMethods = methods, Op = "admin" });
            var reloaded = Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.LoadPaymentMethods)).PaymentMethods;
            Assert.Equal(methods.Count, reloaded.Count);
            Assert.Equal("CREDIT_IN", reloaded.Single(m => m.Name == "INSTORE").AssoTo);
        }

        static decimal Credit(string custId)
        {
            return Ok<InStoreEventResult>(new InStoreEvent(InStoreEvent.GetCreditByCustId) { CustId = custId }).CustCredit;
        }

        /// <summary>Ties the INSTORE payment method to in-store credit, as the payment-method settings do.</summary>
        static void InStoreMethodDrawsCredit()
        {
            var methods = Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.LoadPaymentMethods)).PaymentMethods.ToList();
            methods.Single(m => m.Name == "INSTORE").AssoTo = InStoreType.CREDIT_IN.ToString();
            Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.UpdatePaymentMethods) { PaymentMethods = methods, Op = "admin" });
        }

        /// <summary>
        /// Stock and unit cost are set at creation so inventory tests can check the cost after
        /// stock is merged in; the price is always 15.
        /// </summary>
        static MyProductDto NewProduct(decimal qty, decimal cost)
        {
            var p = new MyProductDto { Name = U("Shampoo"), Quantity = qty, Cost = cost, Price = 15, IsActive = true };
            Ok<ProductEventResult>(new ProductEvent(ProductEvent.Merge) { product = p, Op = "admin" });
            return p;
        }

        static MyProductDto Product(string id)
        {
            return Ok<ProductEventResult>(new ProductEvent(ProductEvent.FindById) { ProductId = id }).Product;
        }

        [Fact]
        public void E16_SaleRecordsSearchedAndExported()
        {
            // A PERCMT staff member at 15% and an untaxed 120 service; the staff column is new, so
            // the search filtered by it finds only this sale record.
            string custId = NewCust(), staffId = NewStaff(ResourceRateType.PERCMT, 15), apptId;
            var serv = NewService(120, null);
            string saleId = CloseAppt(custId, staffId, serv, out apptId);

            var found = Ok<SaleEventResult>(new SaleEvent(SaleEvent.Search) { StartDate = DateTime.Today, EndDate = DateTime.Today, ResourceId = staffId });
            Assert.Equal(saleId, Assert.Single(found.SaleItems).Id);
            var export = Ok<SaleEventResult>(new SaleEvent(SaleEvent.GetSaleRecordForExport) { StartDate = DateTime.Today, EndDate = DateTime.Today });
            // The export lists the service by name at its 120 fee, and FindByOrderId accepts the
            // appointment id as the order id.
            Assert.Contains(export.Records, r => r.ProductName == serv.Name && r.UnitPrice == 120m);
            Assert.Equal(saleId, Ok<SaleEventResult>(new SaleEvent(SaleEvent.FindByOrderId) { OrderId = apptId }).SaleRecord.Id);
            // While not invoiced, the sale record is billable and is this new customer's only one.
            var billable = Ok<SaleEventResult>(new SaleEvent(SaleEvent.FindBillableItemByClientId) { ClientId = custId }).SaleRecords;
            Assert.Equal(saleId, Assert.Single(billable).Id);
        }

        [Fact]
        public void E17_BilledAndUnbilledItemsOfAppt()
        {
            string custId = NewCust(), apptId;
            string saleId = CloseAppt(custId, NewStaff(ResourceRateType.HOURLY, 20), NewService(80, null), out apptId);
            // Before invoicing, the appointment appears in the unbilled list together with the
            // sale record Close produced, and in the list of all items.
            var unbilled = Ok<BillingEventResult>(new BillingEvent(BillingEvent.GetUnBilledItem) { StartDate = DateTime.Today, EndDate = DateTime.Today });
            Assert.Contains(unbilled.Items, i => i.Id == apptId && i.SaleRecordId == saleId);
            var all = Ok<BillingEventResult>(new BillingEvent(BillingEvent.GetAllBilllingItem) { StartDate = DateTime.Today, EndDate = DateTime.Today });
            Assert.Contains(all.Items, i => i.Id == apptId);

            // Invoicing by order id, here the appointment id, moves the appointment from the
            // unbilled list to the billed one.
            Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.CreateInvoceFromOrderIds)
            {
                OrderIds = new List<string> { apptId }, ShipTo = custId, BillTo = custId, VenderId = Vender(), Op = "admin"
            });
            var billed = Ok<BillingEventResult>(new BillingEvent(BillingEvent.GetBilledItem) { StartDate = DateTime.Today, EndDate = DateTime.Today });
            Assert.Contains(billed.Items, i => i.Id == apptId);
            unbilled = Ok<BillingEventResult>(new BillingEvent(BillingEvent.GetUnBilledItem) { StartDate = DateTime.Today, EndDate = DateTime.Today });
            Assert.DoesNotContain(unbilled.Items, i => i.Id == apptId);
            // The 80 service carries no tax, so the invoice total is 80 with nothing paid yet.
            var one = Ok<BillingEventResult>(new BillingEvent(BillingEvent.GetBillingItemByApptId) { ApptId = apptId }).Item;
            Assert.Equal(80m, one.InvoiceTotal);
            Assert.Equal(0m, one.InvoicePaid);
        }

        [Fact]
        public void E18_InStoreCreditAddedAndSpent()
        {
            string custId, apptId;
            var inv = Invoiced(out custId, out apptId);
            InStoreMethodDrawsCredit();
            // Charging 50 in cash gives 50 of credit and records a CREDIT_IN transaction for the
            // customer.
            var charged = Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.ChargeCredits) { AccountId = custId, Amount = 50, PayType = "CASH", VenderId = inv.VenderId, Op = "admin" });
            Assert.Equal(50m, Credit(custId));
            var tran = Ok<InStoreEventResult>(new InStoreEvent(InStoreEvent.GetInStoreTransactionById) { TransactionId = charged.InStoreTransaction.Id });
            Assert.Equal(InStoreType.CREDIT_IN, tran.TransactionDto.TransactionType);
            Assert.Equal(custId, tran.Cust.Id);

            // Paying 30 of the invoice through INSTORE leaves 50 - 30 = 20 of credit and a payment
            // sum of 30 on the invoice.
            Ok<PaymentEventResult>(Pay(inv, custId, 30, "INSTORE"));
            Assert.Equal(20m, Credit(custId));
            Assert.Equal(30m, Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.GetInvoicePaymentSum) { InvoiceId = inv.Id }).PaymentSum);
        }

        [Fact]
        public void E19_InventoryTransactionCreatedMergedInAndVoided()
        {
            var prod = NewProduct(10, 4);
            // The transaction is sent once with no items, then again with one line under the same
            // id, so CreateOrUpdateTransaction updates the saved transaction and
            // FindTransactionById shows the added line.
            var tran = new InventoryTransactionDto { IsReceive = true, Discount = 20, Provider = U("Supplier"), OriDate = DateTime.Today, Items = new List<InventoryTransactionItemDto>() };
            Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.CreateOrUpdateTransaction) { dto = tran, Op = "admin" });
            tran.Items.Add(new InventoryTransactionItemDto { ProdId = prod.Id, Quantity = 10, UnitPrice = 5 });
            Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.CreateOrUpdateTransaction) { dto = tran, Op = "admin" });
            Assert.Equal(10m, Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.FindTransactionById) { itemId = tran.Id }).Dto.Items.Single().Quantity);

            // Merging a receiving transaction in adds its 10 units to the 10 already held, giving
            // 20.
            Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.MergeInTransaction) { itemId = tran.Id, Op = "admin" });
            var stocked = Product(prod.Id);
            Assert.Equal(20m, stocked.Quantity);
            Assert.Equal(4m, stocked.Cost);   // (10 x 4 + 10 x 5 x 80%) / 20

            // A second transaction from the same provider is voided without being merged; the full
            // list marks the first as merged and this one as void, and the provider shows up among
            // known providers.
            var other = new InventoryTransactionDto { Provider = tran.Provider, Items = new List<InventoryTransactionItemDto>() };
            Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.CreateTransaction) { dto = other, Op = "admin" });
            Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.VoidTransaction) { itemId = other.Id, Op = "admin" });
            var all = Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.FindAllTransaction)).items;
            Assert.True(all.Single(t => t.Id == tran.Id).IsMerged);
            Assert.True(all.Single(t => t.Id == other.Id).IsVoid);
            Assert.Contains(tran.Provider, Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.FindProvidersAndWarehouses)).Providers);

            // A return of the whole stock leaves none, at the cost it had.
            var back = new InventoryTransactionDto { Items = new List<InventoryTransactionItemDto> { new InventoryTransactionItemDto { ProdId = prod.Id, Quantity = 20, UnitPrice = 4 } } };
            Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.CreateTransaction) { dto = back, Op = "admin" });
            Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.MergeInTransaction) { itemId = back.Id, Op = "admin" });
            Assert.Equal(0m, Product(prod.Id).Quantity);
            Assert.Equal(4m, Product(prod.Id).Cost);
        }

        [Fact]
        public void E20_ConvertorTurnsInvoicedProductIntoPrepaidItems()
        {
            var prod = NewProduct(5, 2);
            var serv = NewService(40, null);
            // Each unit of the product converts into 2 prepaid items of the service, of type
            // ITEM_IN.
            var conv = new ItemConvertorDto { ProdId = prod.Id, Ref = serv.Id, ConvertType = InStoreType.ITEM_IN, Convert = 2 };
            Ok<ItemConvertorEventResult>(new ItemConvertorEvent(ItemConvertorEvent.CreateOrUpdate) { Dto = conv, Op = "admin" });
            Assert.Equal(serv.Id, Ok<ItemConvertorEventResult>(new ItemConvertorEvent(ItemConvertorEvent.FindByItemId) { ItemId = prod.Id }).Dtos.Single().DestService.Id);

            string custId = NewCust();
            var sale = new SaleRecordDto { ProductId = prod.Id, ProductName = prod.Name, UnitPrice = 15, Qty = 1, ClientId = custId, VenderId = Vender() };
            // Invoicing one unit at 15 creates two in-store items valued at the service's 40 fee
            // and takes the product stock from 5 to 4.
            Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.Create) { SaleRecords = new List<SaleRecordDto> { sale }, ShipTo = custId, BillTo = custId, VenderId = Vender(), Op = "admin" });
            var items = Ok<InStoreEventResult>(new InStoreEvent(InStoreEvent.FindAllInStoreItemsByClientId) { ClientId = custId }).ViewItems;
            Assert.Equal(2, items.Count(i => i.RefId == serv.Id && i.ItemValue == 40m));
            Assert.Equal(4m, Product(prod.Id).Quantity);
            var consumable = Ok<InStoreEventResult>(new InStoreEvent(InStoreEvent.FindConsumableInStoreItemsByClientId) { ClientId = custId }).Items;
            // Deleting one of the two consumable items leaves exactly one, which the next sale
            // uses.
            Ok<InStoreEventResult>(new InStoreEvent(InStoreEvent.DeleteInStoreItemById) { ItemId = consumable.First().Id });
            var left = Assert.Single(Ok<InStoreEventResult>(new InStoreEvent(InStoreEvent.FindConsumableInStoreItemsByClientId) { ClientId = custId }).Items);

            // The item sold, its invoice deleted, then its stored sale invoiced again.
            var use = new SaleRecordDto { ProductId = left.Id, ProductName = left.Name, Qty = 1, ClientId = custId, VenderId = Vender() };
            Func<SaleRecordDto, InvoiceEvent> bill = s => new InvoiceEvent(InvoiceEvent.Create) { SaleRecords = new List<SaleRecordDto> { s }, ShipTo = custId, BillTo = custId, VenderId = Vender(), Op = "admin" };
            Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.DeleteById) { InvoiceId = Ok<InvoiceEventResult>(bill(use)).Id, Op = "admin" });
            var stored = Ok<SaleEventResult>(new SaleEvent(SaleEvent.FindById) { SaleRecordId = use.Id }).SaleRecord;
            Assert.True(stored.RecordNo > 0);
            Ok<InvoiceEventResult>(bill(stored));
            Assert.Contains(Ok<ItemConvertorEventResult>(new ItemConvertorEvent(ItemConvertorEvent.FindAll)).Dtos, d => d.Id == conv.Id);

            // Once the convertor is deleted, the product has none.
            Ok<ItemConvertorEventResult>(new ItemConvertorEvent(ItemConvertorEvent.DeleteById) { Id = conv.Id });
            Assert.Empty(Ok<ItemConvertorEventResult>(new ItemConvertorEvent(ItemConvertorEvent.FindByItemId) { ItemId = prod.Id }).Dtos);
        }

        // ---- rules and error paths these jobs rest on ----

        [Theory]
        [InlineData(ResourceRateType.HOURLY, 20, 30)]   // 90 minutes at 20 an hour
        [InlineData(ResourceRateType.PERCMT, 15, 18)]   // 15% of the 120 fee
        public void Rule_CommissionFollowsStaffRateType(ResourceRateType type, int rate, decimal commission)
        {
            // The commission is read from the sale record that Close created for the appointment.
            string apptId;
            CloseAppt(NewCust(), NewStaff(type, rate), NewService(120, null), out apptId);
            Assert.Equal(commission, Ok<SaleEventResult>(new SaleEvent(SaleEvent.FindByOrderId) { OrderId = apptId }).SaleRecord.Commission);
        }

        [Fact]
        public void Rule_ServiceTaxesBecomeInvoiceTaxLines()
        {
            string custId = NewCust(), apptId;
            // The 7% tax exists but is not on the service, so only 5% and 8% of 100 become tax
            // lines, amounts 5 and 8, giving 113 in both the invoice info and its list item.
            NewTax(7);   // a tax the service does not carry
            string saleId = CloseAppt(custId, NewStaff(ResourceRateType.HOURLY, 10), NewService(100, NewTax(5) + "," + NewTax(8)), out apptId);
            string invId = Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.CreateInvoceFromSaleRecords)
            {
                SaleRecordIds = new List<string> { saleId }, ShipTo = custId, BillTo = custId, VenderId = Vender(), Op = "admin"
            }).Invoice.Invoice.Id;
            var info = Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.GetInvoiceInfo) { InvoiceId = invId }).Invoice;
            Assert.Equal(new[] { 5m, 8m }, info.Invoice.Lines.Single().TaxItems.Select(t => t.Amount).OrderBy(a => a));
            Assert.Equal(113m, info.Invoice.Total);
            Assert.Equal(113m, Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.GetItemByInvoiceId) { InvoiceId = invId }).InvoiceItem.Total);
        }

        [Fact]
        public void Rule_SaleRecordIsInvoicedOnceUntilTheInvoiceIsDeleted()
        {
            string custId = NewCust(), apptId;
            string saleId = CloseAppt(custId, NewStaff(ResourceRateType.HOURLY, 10), NewService(60, null), out apptId);
            // Builds a fresh event on every call, so each send is a separate request to invoice
            // the same sale record.
            Func<InvoiceEvent> fromSale = () => new InvoiceEvent(InvoiceEvent.CreateInvoceFromSaleRecords)
            {
                SaleRecordIds = new List<string> { saleId }, ShipTo = custId, BillTo = custId, VenderId = Vender(), Op = "admin"
            };
            string invId = Ok<InvoiceEventResult>(fromSale()).Invoice.Invoice.Id;
            // A second invoice for a sale record already invoiced is refused; once the first is
            // deleted, with a comment, the appointment has no invoice and a new one with a
            // different id can be made.
            Assert.StartsWith(SchedulerResource.ErrMsg_Invoice_Exist, Fault(fromSale()));

            Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.DeleteById) { InvoiceId = invId, Comment = "wrong client", Op = "admin" });
            Assert.Null(Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.FindByAppt) { ApptId = apptId }).Invoice.Invoice);
            Assert.NotEqual(invId, Ok<InvoiceEventResult>(fromSale()).Invoice.Invoice.Id);
        }

        [Fact]
        public void Rule_PaymentsRefusedLeaveNothingPaid()
        {
            string custId, apptId;
            var inv = Invoiced(out custId, out apptId);   // 132.00
            // Zero is refused, and 132.01 is one cent over the 132 owed.
            Assert.Equal(SchedulerResource.ErrMsg_Payment_Zero, Fault(Pay(inv, custId, 0, "CASH")));
            Assert.StartsWith(SchedulerResource.ErrMsg_Payment_PayingMuchMax, Fault(Pay(inv, custId, 132.01m, "CASH")));
            Assert.StartsWith(SchedulerResource.ErrMsg_Payment_InvoiceExist, Fault(new PaymentEvent(PaymentEvent.Pay) { InvoiceId = "none", Amount = 1, PayType = "CASH" }));

            InStoreMethodDrawsCredit();
            // This charge sends no VenderId, unlike E18. With 10 of credit, an INSTORE payment of
            // 10.50 is refused and the credit stays at 10.
            Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.ChargeCredits) { AccountId = custId, Amount = 10, PayType = "CASH", Op = "admin" });
            Assert.Equal(SchedulerResource.Msg_InSuffcient_InStoreCredit, Fault(Pay(inv, custId, 10.5m, "INSTORE")));
            Assert.Equal(10m, Credit(custId));
            // After all the refusals, the invoice shows nothing paid and no payments; payment info
            // for an unknown invoice is a fault, not an empty result.
            var info = Ok<InvoiceEventResult>(new InvoiceEvent(InvoiceEvent.FindPaymentInfo) { InvoiceId = inv.Id });
            Assert.Equal(0m, info.Paid);
            Assert.Empty(info.Payments);
            Assert.Equal(SchedulerResource.C_ItemNotFound, Fault(new InvoiceEvent(InvoiceEvent.FindPaymentInfo) { InvoiceId = "none" }));

            var methods = Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.LoadPaymentMethods)).PaymentMethods.ToList();
            // A method with a label but no name makes the whole update fail: the reload returns
            // methods.Count - 1 methods, the count before this one was added.
            methods.Add(new PaymentMethodDto { Label = "No name" });
            Assert.Equal(SchedulerResource.Err_Name_Is_Missing, Fault(new PaymentEvent(PaymentEvent.UpdatePaymentMethods) { PaymentMethods = methods, Op = "admin" }));
            Assert.Equal(methods.Count - 1, Ok<PaymentEventResult>(new PaymentEvent(PaymentEvent.LoadPaymentMethods)).PaymentMethods.Count);
        }

        [Fact]
        public void Rule_InventoryMergedOrVoidedTransactionIsClosed()
        {
            var prod = NewProduct(1, 1);
            // Each call creates a receiving transaction of one unit at price 1 for a product that
            // starts with 1 in stock.
            Func<InventoryTransactionDto> make = () =>
            {
                var t = new InventoryTransactionDto { IsReceive = true, Items = new List<InventoryTransactionItemDto> { new InventoryTransactionItemDto { ProdId = prod.Id, Quantity = 1, UnitPrice = 1 } } };
                Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.CreateTransaction) { dto = t, Op = "admin" });
                return t;
            };
            // Sends the named event for the given id through Fault; the messages it returns are
            // not compared here.
            Func<string, string, string> refused = (name, id) => Fault(new InventoryEvent(name) { itemId = id, dto = new InventoryTransactionDto { Id = id }, Op = "admin" });

            var merged = make();
            // Only the first merge adds stock, 1 + 1 = 2; merging, voiding or updating that
            // transaction again leaves it at 2.
            Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.MergeInTransaction) { itemId = merged.Id, Op = "admin" });
            refused(InventoryEvent.MergeInTransaction, merged.Id);
            refused(InventoryEvent.VoidTransaction, merged.Id);
            refused(InventoryEvent.UpdateTransaction, merged.Id);
            Assert.Equal(2m, Product(prod.Id).Quantity);

            var voided = make();
            // A voided transaction, one with no items and an unknown id are all refused a merge,
            // so stock stays at 2.
            Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.VoidTransaction) { itemId = voided.Id, Op = "admin" });
            refused(InventoryEvent.MergeInTransaction, voided.Id);
            var empty = new InventoryTransactionDto { Items = new List<InventoryTransactionItemDto>() };
            Ok<InventoryEventResult>(new InventoryEvent(InventoryEvent.CreateTransaction) { dto = empty, Op = "admin" });
            refused(InventoryEvent.MergeInTransaction, empty.Id);
            refused(InventoryEvent.MergeInTransaction, "none");
            Assert.Equal(2m, Product(prod.Id).Quantity);
        }
    }
}

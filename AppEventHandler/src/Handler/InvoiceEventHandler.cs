/*
 * Dispatches invoice events to injected services and builds an InvoiceEventResult. The event is
 * cast to InvoiceEvent, and its name is compared with each InvoiceEvent constant in sequence.
 * Matching blocks either query a service directly or place an invoice in result.Invoice.Invoice
 * and call LoadInvoiceInfo. LoadInvoiceInfo fetches the related clients, sale records, paid sum
 * and vender on pool threads and waits for them. Creation paths call createInvoice and then run
 * item conversion for the new invoice id. Each service property that a matched block uses must be
 * set before execute.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using AppResource;
using Dto;
using Service;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace AppEventHandler.Handler
{
    public class InvoiceEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IInvoiceService invoiceService { get; set; }
        public IClientService clientService { get; set; }
        public ISaleRecordService saleRecordService { get; set; }
        public IApptService apptService { get; set; }
        public IPaymentService paymentService { get; set; }
        public IAppMainService mainService { get; set; }
        public IMyFileService myfileService { get; set; }
        public IInvoiceManageService invoiceManageService { get; set; }
        public IItemConvertorService itemConvertorService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            InvoiceEvent myEvent = Event as InvoiceEvent;
            InvoiceEventResult result = new InvoiceEventResult(EventResult.Result);
            // result.Invoice is always a fresh ComplexInvoice, so callers get a non-null container
            // even for events that never fill it. LoadInvoiceInfo depends on this when it reads
            // result.Invoice.Invoice.
            result.Invoice = new ComplexInvoice();

            // Find
            if(Event.getName().Equals(InvoiceEvent.Find))
            {
                // InvoiceId takes precedence over RefId. When both are empty no lookup happens,
                // Invoice stays null and LoadInvoiceInfo returns at once.
                if(!string.IsNullOrEmpty(myEvent.InvoiceId))
                {
                    result.Invoice.Invoice = invoiceService.findByInvoiceId(myEvent.InvoiceId);
                }
                else if(!string.IsNullOrEmpty(myEvent.RefId))
                {
                    result.Invoice.Invoice = invoiceService.findByRefId(myEvent.RefId);
                }
                LoadInvoiceInfo(result);
                // Needs the vender loaded by LoadInvoiceInfo; if the invoice was not found or the
                // vender load did not finish within its wait, Vender is null and no logo is sent.
                if(myEvent.NeedLogo && result.Invoice.Vender != null)
                {
                    result.LogoFile = myfileService.getFileById(result.Invoice.Vender.LogoId);
                    result.LogoFileBody = myfileService.getFileBodyByFileId(result.Invoice.Vender.LogoId);
                }
            }

            // FindForPayment
            if(Event.getName().Equals(InvoiceEvent.FindForPayment))
            {
                // Without an InvoiceId neither the invoice nor its payments are loaded, and
                // LoadInvoiceInfo then does nothing.
                if (!string.IsNullOrEmpty(myEvent.InvoiceId))
                {
                    result.Invoice.Invoice = invoiceService.findByInvoiceId(myEvent.InvoiceId);
                    result.Payments = paymentService.findByInvoiceId(myEvent.InvoiceId);
                }
                LoadInvoiceInfo(result);
            }

            // FindPaymentInfo
            if(Event.getName().Equals(InvoiceEvent.FindPaymentInfo))
            {
                // Unlike the other lookups, this block fills flat fields (InvoiceTotal, Payments,
                // Paid, BillTo) rather than result.Invoice. An empty InvoiceId leaves all of them
                // unset.
                if (!string.IsNullOrEmpty(myEvent.InvoiceId))
                {
                    // An unknown InvoiceId is reported as not found.
                    InvoiceDto invoice = invoiceService.findByInvoiceId(myEvent.InvoiceId);
                    if (invoice == null) throw new Exception(SchedulerResource.C_ItemNotFound);
                    result.InvoiceTotal = invoice.Total;
                    result.Payments = paymentService.findByInvoiceId(myEvent.InvoiceId);
                    result.Paid = paymentService.getInvoicePaymentSum(myEvent.InvoiceId);
                    // BillTo is loaded synchronously here, unlike the parallel load in
                    // LoadInvoiceInfo.
                    result.BillTo = clientService.FindPatientById(invoice.BillTo);
                }
            }

            // FindByInvoiceNo
            if(Event.getName().Equals(InvoiceEvent.FindByInvoiceNo))
            {
                // Returns a bare InvoiceDto in result.InvoiceDto without loading any related data.
                result.InvoiceDto = invoiceService.findByInvoiceNo(myEvent.InvoiceNo);
            } 

            // FindByAppt
            if(Event.getName().Equals(InvoiceEvent.FindByAppt))
            {
                // The appointment id is passed as an order id. Related data is loaded only when an
                // invoice is found.
                result.Invoice.Invoice = invoiceService.findByOrderId(myEvent.ApptId);
                if (result.Invoice.Invoice != null)
                {
                    LoadInvoiceInfo(result);
                }
            }


            // Create
            if(Event.getName().Equals(InvoiceEvent.Create))
            {
                List<string> saleRecordIds = new List<string>();
                // Here sale records arrive as objects. They are created first, then their Ids are
                // read from the same event items, so the invoice links records that already exist.
                // A null SaleRecords list creates an invoice with no records.
                if(myEvent.SaleRecords != null)
                {
                    saleRecordService.createSaleRecord(myEvent.SaleRecords, myEvent.Op);
                    foreach (var item in myEvent.SaleRecords)
                    {
                        saleRecordIds.Add(item.Id);
                    }
                }
                result.Id = invoiceService.createInvoice(saleRecordIds, myEvent.ShipTo,
                    myEvent.BillTo, myEvent.Op, myEvent.VenderId);
                // Item conversion runs only after the invoice exists, because it is keyed by the
                // id that createInvoice returned.
                itemConvertorService.processConvertosByInvoiceId(result.Id, myEvent.ShipTo, myEvent.VenderId, myEvent.Op);
            }

            // GetAllInvoiceItem
            if(Event.getName().Equals(InvoiceEvent.GetAllInvoiceItem) )
            {
                // The three item queries share the StartDate, EndDate and VenderId arguments and
                // differ only in which service method selects the items.
                result.InvoiceItems = invoiceManageService.getAllInvoiceItem(myEvent.StartDate, myEvent.EndDate, myEvent.VenderId);
            }

            // GetPaidItem
            if(Event.getName().Equals(InvoiceEvent.GetPaidItem))
            {
                result.InvoiceItems = invoiceManageService.getPaidItem(myEvent.StartDate, myEvent.EndDate, myEvent.VenderId);
            } 

            // GetItemWithBalance
            if(Event.getName().Equals(InvoiceEvent.GetItemWithBalance))
            {
                result.InvoiceItems = invoiceManageService.getItemWithBalance(myEvent.StartDate, myEvent.EndDate, myEvent.VenderId);
            }

            // GetItemByInvoiceId
            if(Event.getName().Equals(InvoiceEvent.GetItemByInvoiceId))
            {
                result.InvoiceItem = invoiceManageService.getItemByInvoiceId(myEvent.InvoiceId);
            }

            // GetInvoiceInfo
            if(Event.getName().Equals(InvoiceEvent.GetInvoiceInfo))
            {
                result.Invoice.Invoice = invoiceService.findByInvoiceId(myEvent.InvoiceId);
                LoadInvoiceInfo(result);
            }

            // CreateInvoceFromSaleRecords
            if(Event.getName().Equals(InvoiceEvent.CreateInvoceFromSaleRecords))
            {
                // Here the sale records already exist and are linked by id. The new invoice is
                // read back so that LoadInvoiceInfo and conversion see its stored ShipTo.
                string invoiceId = invoiceService.createInvoice(myEvent.SaleRecordIds,
                    myEvent.ShipTo, myEvent.BillTo, myEvent.Op, myEvent.VenderId);
                result.Invoice.Invoice = invoiceService.findByInvoiceId(invoiceId);
                LoadInvoiceInfo(result);
                itemConvertorService.processConvertosByInvoiceId(result.Invoice.Invoice.Id, result.Invoice.Invoice.ShipTo, myEvent.VenderId, myEvent.Op);
            }

            // DeleteById
            if(Event.getName().Equals(InvoiceEvent.DeleteById))
            {
                // The invoice is read before deletion only to get its InvoiceNo for the success
                // message. An unknown id yields a not-found message rather than an exception.
                InvoiceDto invoice = invoiceService.findByInvoiceId(myEvent.InvoiceId);
                if(invoice != null)
                {
                    invoiceService.deleteInvoice(myEvent.InvoiceId, myEvent.Comment, myEvent.Op);
                    result.Msg = string.Format(SchedulerResource.Msg_DeleteInvoiceSuccess, invoice.InvoiceNo.ToString());
                }
                else
                {
                    result.Msg = SchedulerResource.C_ItemNotFound; 
                }
            }

            // CreateInvoceFromOrderIds
            if(Event.getName().Equals(InvoiceEvent.CreateInvoceFromOrderIds))
            {
                List<String> saleRecordIds = new List<String>();
                // Each order id maps to one sale record id, in the same order. An existing sale
                // record for the order item is reused; otherwise CloseAppt is called and the id it
                // returns is used. For example, orders A and B where only A has a sale record give
                // [A's record id, CloseAppt(B)'s result].
                foreach(var orderId in myEvent.OrderIds)
                {
                    SaleRecordDto item = saleRecordService.getSaleItemByOrderItemId(orderId);
                    if (item == null)
                    {
                        saleRecordIds.Add(apptService.CloseAppt(orderId,myEvent.Op));
                    }
                    else
                    {
                        saleRecordIds.Add(item.Id);
                    }
                }
                string invoiceId = invoiceService.createInvoice(saleRecordIds,
                    myEvent.ShipTo, myEvent.BillTo, myEvent.Op, myEvent.VenderId);
                result.Invoice.Invoice = invoiceService.findByInvoiceId(invoiceId);
                // In this path conversion runs before LoadInvoiceInfo, the reverse of the order in
                // CreateInvoceFromSaleRecords.
                itemConvertorService.processConvertosByInvoiceId(result.Invoice.Invoice.Id, result.Invoice.Invoice.ShipTo, myEvent.VenderId, myEvent.Op);
                LoadInvoiceInfo(result);
            }

            return result;
        }

        /// <summary>
        /// Fills ship-to, bill-to, sale records, paid sum and vender in parallel, then polls every
        /// 30 ms for up to 8000 ms. A load that throws ends the wait with its exception. After a
        /// timeout it returns with whatever finished; unfinished fields stay null and their tasks
        /// may still write to result later.
        /// </summary>
        private void LoadInvoiceInfo(InvoiceEventResult result)
        {
            // Load invoice ship to client.
            if(result.Invoice.Invoice != null)
            {
                // Each flag is captured by one task's lambda and set only after that task has
                // assigned its field, so a true flag means the field is written. The polling loop
                // below reads all five flags.
                bool shipToLoaded = false;
                bool billToLoaded = false;
                bool saleRecordsLoaded = false;
                bool paidLoaded = false;
                bool venderLoaded = false;

                // Task.Factory.StartNew runs each load on the thread pool. All five loads read
                // result.Invoice.Invoice, and each writes a different field of result.Invoice.
                Task shipToLoad = Task.Factory.StartNew(() =>
                {
                    result.Invoice.ShipTo = clientService.FindPatientById(result.Invoice.Invoice.ShipTo);
                    shipToLoaded = true;
                });

                // Load bill to client
                Task billToLoad = Task.Factory.StartNew(() =>
                {
                    result.Invoice.BillTo = clientService.FindPatientById(result.Invoice.Invoice.BillTo);
                    billToLoaded = true;
                });

                // Load Sale Records
                Task saleRecordsLoad = Task.Factory.StartNew(() =>
                {
                    result.Invoice.SaleRecords = saleRecordService.getSaleItemsByInvoiceId(result.Invoice.Invoice.Id);
                    saleRecordsLoaded = true;
                });

                // Load Paid
                Task paidLoad = Task.Factory.StartNew(() =>
                {
                    result.Invoice.Paid = paymentService.getInvoicePaymentSum(result.Invoice.Invoice.Id);
                    paidLoaded = true;
                });

                // Load Vender
                Task venderLoad = Task.Factory.StartNew(() =>
                {
                    result.Invoice.Vender = mainService.getVenderCfgById(result.Invoice.Invoice.VenderId);
                    venderLoaded = true;
                });

                // Elapsed time is measured with DateTime.Now. Example: if the vender load takes 9
                // s and the others finish quickly, the loop sleeps in 30 ms steps until more than
                // 8000 ms have passed, then breaks with Vender still null.
                DateTime startTime = DateTime.Now;
                while (true)
                {
                    if (shipToLoaded && billToLoaded && saleRecordsLoaded && paidLoaded && venderLoaded)
                    {
                        break;
                    }
                    else
                    {
                        // A load that threw never sets its flag; its exception becomes the fault.
                        foreach (Task load in new[] { shipToLoad, billToLoad, saleRecordsLoad, paidLoad, venderLoad })
                        {
                            // Task.Exception is an AggregateException, and its InnerException is
                            // rethrown so callers see the service's own exception type. Faults are
                            // checked on every pass before the timeout, so a failure is still
                            // reported close to the deadline.
                            if (load.IsFaulted) throw load.Exception.InnerException;
                        }
                        if ((DateTime.Now - startTime).TotalMilliseconds > 8000)
                        {
                            break;
                        }
                        else
                        {
                            Thread.Sleep(30);
                        }
                    }
                }
            }     
        }
    }
}

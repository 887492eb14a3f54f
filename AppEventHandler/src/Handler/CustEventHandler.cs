/*
 * Routes customer events by name to the client, dynamic-property and in-store services, and
 * gathers their answers into one CustEventResult. Each name check is a separate if rather than an
 * else-if, so every matching branch runs, and a name that matches none returns the result with
 * nothing set. The event is cast with as, so a non-CustEvent gives null and any branch that reads
 * myEvent would then throw. The three service properties are used without null checks and must be
 * assigned before execute is called.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using AppResource;
using Dto;
using Service;
using System;
using System.Collections.Generic;
using System.Linq;


namespace AppEventHandler.Handler
{
    /// <summary>
    /// Handles customer events.
    /// </summary>
    public class CustEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IClientService clientService { get; set; }
        public IDyPropertyService propertyService { get; set; }
        public IInStoreService inStoreService { get; set; }

        /// <summary>
        /// The returned result only carries the fields that the matched branch sets; all other
        /// fields keep their defaults.
        /// </summary>
        public EventResult execute(IGenericEvent Event)
        {
            CustEvent myEvent = Event as CustEvent;
            CustEventResult result = new CustEventResult(EventResult.Result);

            // GetNewDto
            if (Event.getName().Equals(CustEvent.GetNewDto))
            {
                result.Client = new ClientDto();
                // Dynamic properties are fetched for a brand-new, unsaved client id under the
                // "CLIENT" model.
                result.Client.DyPropertys = propertyService.GetEntriesByInstanceId("CLIENT", result.Client.Id);
            }

            // Find
            if(Event.getName().Equals(CustEvent.Find))
            {
                // -1 stands for no patient number; anything that fails to convert, including
                // values outside the Int32 range, silently keeps -1.
                int patientNo = -1;
                try
                {
                    patientNo = Convert.ToInt32(myEvent.PatientNo);
                }
                catch { }
                // When PatientNo is missing or not a number, the search receives -1 together with
                // the other filters, which are passed through unchanged.
                result.ClientItems = clientService.Search(myEvent.CustName, patientNo,
                    myEvent.FileNo, myEvent.Tel, myEvent.CustStatus);
            }

            // FindById
            if(Event.getName().Equals(CustEvent.FindById))
            {
                // A null or empty CustId skips the lookup and leaves result.Client unset, with no
                // error.
                if(!string.IsNullOrEmpty(myEvent.CustId))
                {
                    result.Client = clientService.FindPatientById(myEvent.CustId);
                }
            }

            // FindAll
            if(Event.getName().Equals(CustEvent.FindAll))
            {
                result.Clients = clientService.GetAllPatients();
            }

            // Count
            if(Event.getName().Equals(CustEvent.Count))
            {
                result.Count = clientService.GetRecordsCount();
            }

            // FindAllForExport
            if(Event.getName().Equals(CustEvent.FindAllForExport))
            {
                // Export returns the clients together with the field definitions and entries of
                // the "CLIENT" model, so dynamic values can be matched to each client.
                result.Clients = clientService.GetAllPatients();
                result.DyFields = propertyService.GetModelFields("CLIENT");
                result.Entries = propertyService.GetAllEntries("CLIENT");
            }

            // Create
            if(Event.getName().Equals(CustEvent.Create))
            {
                // A negative MaxCustomers means no limit; otherwise creation fails once the count
                // reaches the limit, e.g. limit 100 with 100 customers throws.
                if (myEvent.MaxCustomers >= 0)
                {
                    int custCount = clientService.GetRecordsCount();
                    if (custCount >= myEvent.MaxCustomers)
                    {
                        // The placeholder in the resource message is filled with the limit, not
                        // with the current count.
                        throw new Exception(string.Format(SchedulerResource.Err_Msg_ReachCustLimit, myEvent.MaxCustomers));
                    }
                }
                // result.Data holds whatever AddNewPaitent returns for the new customer.
                result.Data = clientService.AddNewPaitent(myEvent.Cust,myEvent.Op);
            }

            // Update
            if(Event.getName().Equals(CustEvent.Update))
            {
                // Update and Delete set nothing on the result, so the caller only learns of
                // failure through an exception.
                clientService.UpdatePatient(myEvent.Cust, myEvent.Op);
            }

            // Delete
            if(Event.getName().Equals(CustEvent.Delete))
            {
                clientService.RemovePatientById(myEvent.CustId);
            }

            // FindRefersAndLabels
            if(Event.getName().Equals(CustEvent.FindRefersAndLabels))
            {
                result.Refers = clientService.getReferList();
                result.Labels = clientService.getLabelList();
            }

            // FindTranItemsByCustId
            if (Event.getName().Equals(CustEvent.FindTranItemsByCustId))
            {
                List<TranItem> items = new List<TranItem>();
                // The transactions are fetched for the customer and then filtered by vender here,
                // not by the service.
                IList<InStoreTransactionDto> transactions = inStoreService.getTransactionsByClientId(myEvent.CustId);
                foreach(InStoreTransactionDto transaction in transactions)
                {
                    // A null VenderId keeps transactions from every vender; otherwise only that
                    // vender's transactions are kept.
                    if(myEvent.VenderId != null &&( !myEvent.VenderId.Equals(transaction.VenderId)))
                    {
                        continue;
                    }

                    // The transaction's Description becomes the item's Info, and its other fields
                    // are copied as they are.
                    items.Add(new TranItem{
                        Id = transaction.Id,
                        CreatedAt = transaction.CreatedAt,
                        CustId = transaction.CustId,
                        VenderId = transaction.VenderId,
                        Info = transaction.Description
                    });
                }
                // Newest transactions come first.
                result.TranItems = new List<TranItem>(items.OrderByDescending<TranItem,DateTime>(x=> x.CreatedAt));
                // The label list is returned alongside the items, the same list that
                // FindRefersAndLabels returns.
                result.Labels = clientService.getLabelList();
            }

            return result;
        }
    }
}

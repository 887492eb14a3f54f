/*
 * Manages client records: creating, updating, loading, searching and deleting them, plus referral
 * and label lookup lists and counts. Entity reads and writes go through clientDao and
 * clientInfoDao, while loading one client also pulls dynamic properties, billable item ids and
 * in-store credit from other services. Search builds SQL text on top of baseQry with matching
 * named parameters and maps rows by position through QryToItems and RowToObj. Removal runs a fixed
 * sequence of raw delete statements over dependent tables before deleting the ClientInfo and
 * Client entities.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Common;
using Common.Util;
using Dao;
using Dao.Generic;
using Dto;
using AppResource;

using LiteDB;

namespace Service
{
    public class ClientService : IClientService
    {
        /// <summary>
        /// Collaborators are set from outside; none is created here, and each must be assigned
        /// before a method that uses it runs.
        /// </summary>
        public IClientDao clientDao { get; set; }
        public IClientInfoDao clientInfoDao { get; set; }
        public IAppSettingDao settingDao { get; set; }

        public IDyPropertyService dyPropertyService { get; set; }
        public ISaleRecordService saleRecordService { get; set; }
        public IInStoreService instoreService { get; set; }

        /// <summary>
        /// Determines whether the specified patient no is taken. If yes, returns the id of the patient.
        /// </summary>
        /// <param name="patientNo">The patient no.</param>
        /// <returns>
        ///   The id of the patient holding the number; otherwise, <c>null</c>.
        /// </returns>
        public string IsPatientNoTaken(int patientNo)
        {
            Client exPatient = clientDao.GetByPatientNo(patientNo);
            return exPatient == null ? null : exPatient.Id;
        }

        /// <summary>
        /// Gets all patients.
        /// </summary>
        /// <returns></returns>
        public IList<ClientDto> GetAllPatients()
        {
            IList<ClientDto> retList = new List<ClientDto>();
            // Clients come back ordered by PatientNo and translated one by one; dynamic properties
            // and credits are not filled in, unlike FindPatientById.
            var query = from client in clientDao.List()
                        orderby client.PatientNo
                        select client;

            foreach (Client p in query) retList.Add(p.TranslateTo<ClientDto>());
            return retList;
        }

        public int GetRecordsCount()
        {
            return clientDao.getCount();
        }

        /// <summary>
        /// Adds the new paitent.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="op"></param>
        /// <returns></returns>
        [UnitOfWork]
        public string AddNewPaitent(ClientDto client, string op)
        {
            Client clientEntity = new Client();
            // The caller's DTO is itself changed: names go through AppUtil.ToUpperFirstLetter and
            // creation fields are stamped before it is copied into the new entity, so the caller
            // sees these changes too.
            client.FirstName = AppUtil.ToUpperFirstLetter(client.FirstName);
            client.LastName = AppUtil.ToUpperFirstLetter(client.LastName);

            client.CreatedAt = DateTime.Now;
            client.CreatedBy = op;
            clientEntity.PopulateWith(client);
            
            clientDao.Save(clientEntity);
            // Dynamic property entries are keyed by the DTO's Id after Save, and that same Id is
            // returned.
            dyPropertyService.UpdateEntriesForInstance(client.DyPropertys, client.Id);
            return client.Id;
        }

        /// <summary>
        /// Finds the patient by id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public ClientDto FindPatientById(string id)
        {
            Client p = clientDao.Get(id);
            if (p == null) return null;

            ClientDto retVal = p.TranslateTo<ClientDto>();
            // Dynamic properties are looked up under the "CLIENT" instance type and billable item
            // ids with a null second argument, so one load reads from four sources.
            retVal.DyPropertys = dyPropertyService.GetEntriesByInstanceId("CLIENT", retVal.Id);
            retVal.BillableItemIds = saleRecordService.getBillableItemIds(retVal.Id, null);
            retVal.InStoreCredit = instoreService.getCreditsByCustId(retVal.Id);
            return retVal;
        }

        /// <summary>
        /// Searches the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="clientNo">The client no.</param>
        /// <param name="fileNo">The file no.</param>
        /// <param name="tel">The tel.</param>
        /// <param name="status">The status.</param>
        /// <returns></returns>
        public IList<ClientItem> Search(string name, int clientNo, string fileNo, string tel, ClientStatus status)
        {
            // Name, client number, file number and phone conditions are joined with OR inside one
            // bracketed group, so matching any one is enough; the status filter is ANDed outside
            // it. With no criteria and a status other than Active or InActive, the query is
            // baseQry plus "where 1=1".
            string strQuery = baseQry;

            strQuery += "where 1=1 ";
            if (!string.IsNullOrWhiteSpace(name) || !string.IsNullOrEmpty(tel) || !string.IsNullOrEmpty(fileNo) || (clientNo > 0))
            {
                strQuery += "and ( ";
                if (!string.IsNullOrWhiteSpace(name))
                {
                    // Splitting on single spaces leaves empty pieces for repeated spaces; they are
                    // skipped without advancing i, so "ann  lee" yields name0 and name1, and the
                    // parameter loop below must skip the same way so the keys match.
                    string[] names = name.Split(new char[] { ' ' });
                    int i = 0;
                    foreach (string n in names)
                    {
                        if (string.IsNullOrEmpty(n)) continue;
                        if (i != 0) strQuery += "or ";
                        // Each word is searched in last name followed directly by first name,
                        // uppercased with nulls as empty, so a word can match either part or text
                        // spanning both.
                        strQuery += "UPPER(coalesce(c.lastname,'')||coalesce(c.firstname,'')) Like :name" + i + " ";
                        i++;
                    }
                    // Each block adds a trailing "or " only when a later block will also be
                    // written, so the group never ends with a dangling or.
                    if (!string.IsNullOrEmpty(fileNo) || !string.IsNullOrEmpty(tel) || (clientNo > 0)) strQuery += "or ";
                }
                if (clientNo > 0)
                {
                    strQuery += "c.PatientNo = :patientNo ";
                    if (!string.IsNullOrEmpty(fileNo) || !string.IsNullOrEmpty(tel)) strQuery += "or ";
                }
                if (!string.IsNullOrEmpty(fileNo))
                {
                    strQuery += "UPPER(c.FileNo) Like :fileNo ";
                    if (!string.IsNullOrEmpty(tel)) strQuery += "or ";
                }
                // One phone text is matched against home, work and cell numbers, each through its
                // own parameter holding the same pattern.
                if (!string.IsNullOrEmpty(tel)) strQuery += "UPPER(c.HomePhone) like :homePHone or UPPER(c.WorkPhone) like :workPhone or UPPER(c.CellPhone) like :cellPhone ";
                strQuery += ") ";
            }
            // Active and InActive map to IsActive 1 and 0; any other status adds no filter.
            if (status.Equals(ClientStatus.Active)) strQuery += "and c.IsActive = 1 ";
            if (status.Equals(ClientStatus.InActive)) strQuery += "and c.IsActive = 0 ";

            IDictionary<string, object> paras = new Dictionary<string, object>();

            if (!string.IsNullOrWhiteSpace(name))
            {
                string[] names = name.Split(new char[] { ' ' });
                int i = 0;
                foreach (string n in names)
                {
                    if (string.IsNullOrEmpty(n)) continue;
                    // Patterns are uppercased and wrapped in % so they match anywhere, mirroring
                    // the UPPER applied to the columns.
                    paras.Add("name" + i, "%" + n.ToUpper() + "%");
                    i++;
                }
            }
            if (!string.IsNullOrEmpty(fileNo))
            {
                paras.Add("fileNo", "%" + fileNo.ToUpper() + "%");
            }
            if (clientNo > 0)
            {
                paras.Add("patientNo", clientNo);
            }
            if (!string.IsNullOrEmpty(tel))
            {
                paras.Add("homePHone", "%" + tel.ToUpper() + "%");
                paras.Add("workPhone", "%" + tel.ToUpper() + "%");
                paras.Add("cellPhone", "%" + tel.ToUpper() + "%");
            }


            // The query time in milliseconds is written to the console.
            var startTime = System.DateTime.Now;
            var results = clientDao.QueryList(strQuery, paras);
            var endTime = System.DateTime.Now;
            System.Console.WriteLine("Search Clients query: " + (endTime - startTime).TotalMilliseconds);

            return QryToItems(results);

        }

        /// <summary>
        /// Removes the patient by id.
        /// </summary>
        /// <param name="id">The id.</param>
        [UnitOfWork]
        public void RemovePatientById(string id)
        {
            // A null id becomes empty and single quotes are doubled so the value stays inside the
            // quoted literals below.
            string sqlId = (id ?? string.Empty).Replace("'", "''");
            string deletePayments = "delete from payment p where p.invoiceid in ( select il.invoiceid from InvoiceLine il where il.refid in ( select sr.id from salerecord sr where sr.orderid in ( select a.id from appt a inner join SALERECORD ss on a.id=ss.ORDERID where a.clientid = '" + sqlId + "' ) ) )";
            // Invoices are removed by bill-to client rather than through sale records, so any
            // invoice billed to this client goes, even without appointments.
            string deleteInvoices = "delete from Invoice i where i.billto = '" + sqlId + "'";
            string deleteInvoiceLines = "delete from InvoiceLine il where il.refid in ( select sr.id from salerecord sr where sr.orderid in ( select a.id from appt a inner join SALERECORD ss on a.id=ss.ORDERID where a.clientid = '" + sqlId + "' ) )";
            string deleteSaleRecords = "delete from SALERECORD s where s.ORDERID in (select a.id from appt a inner join SALERECORD ss on a.id=ss.ORDERID where a.clientid='" + sqlId + "')";
            string deleteAppts = "delete from APPT a where a.clientid='" + sqlId + "'";
            string deleteDyEntries = "delete from DYENTRY where instanceid = '" + sqlId + "'";

            // The statements run only when a client with this id exists; otherwise nothing is
            // deleted.
            Client client = clientDao.Get(id);
            if (client != null)
            {
                // Dependent rows are removed before the rows they point to: payments first, then
                // invoice lines, invoices, sale records and appointments, then the client's
                // dynamic entries. The payment and invoice line selects go through sale records,
                // so they must run before deleteSaleRecords deletes them.
                clientDao.RunQueryWithTrans(deletePayments);
                clientDao.RunQueryWithTrans(deleteInvoiceLines);
                clientDao.RunQueryWithTrans(deleteInvoices);
                clientDao.RunQueryWithTrans(deleteSaleRecords);
                clientDao.RunQueryWithTrans(deleteAppts);
                clientDao.RunQueryWithTrans(deleteDyEntries);

                // The ClientInfo row, if any, is deleted before the Client entity.
                ClientInfo cInfo = clientInfoDao.GetByClientId(client.Id);
                if (cInfo != null)
                    clientInfoDao.Delete(cInfo);
                clientDao.Delete(client);

            }
        }

        /// <summary>
        /// Updates the patient.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="op"></param>
        [UnitOfWork]
        public void UpdatePatient(ClientDto client, string op)
        {
            // Throws with the resource message when the client is missing. UpdatedAt and UpdatedBy
            // are stamped on the caller's DTO before PopulateWith, and dynamic properties are
            // rewritten for the same id after Update.
            Client c = clientDao.Get(client.Id);
            if (c == null) throw new Exception(SchedulerResource.ErrMsg_Appt_FindPatientRec);
            client.UpdatedAt = DateTime.Now;
            client.UpdatedBy = op;
            c.PopulateWith(client);
            clientDao.Update(c);
            dyPropertyService.UpdateEntriesForInstance(client.DyPropertys, client.Id);
        }

        /// <summary>
        /// Goes through AddNewPaitent, so the sample gets the same name handling and creation
        /// stamp, with "System" as operator.
        /// </summary>
        public void CreateSampleClient(string venderId)
        {
            ClientDto client = new ClientDto();
            client.FirstName = "Customer";
            client.LastName = "Sample";
            client.Gender = Gender.Male;
            client.HomePhone = "111-111-1111";
            client.VenderId = venderId;
            this.AddNewPaitent(client, "System");
        }

        public IList<string> getReferList()
        {
            // Grouping yields each distinct ReferredBy once in descending order; null, empty or
            // non-string values are dropped, and a null result gives an empty list.
            string strQ = @"select c.ReferredBy from Client c group by c.ReferredBy order by c.ReferredBy desc";
            IList<string> referList = new List<string>();
            IList<object> qry = clientDao.QuerySingleColumn(strQ, null);

            if (qry != null)
            {
                foreach (object item in qry)
                {
                    if (!string.IsNullOrEmpty(item as string)) referList.Add(item as string);
                }
            }

            return referList;
        }

        public IList<string> getLabelList()
        {
            // Distinct Label values in descending order, filtered the same way as getReferList.
            string strQ = @"select c.Label from Client c group by c.Label order by c.Label desc";
            IList<string> labelList = new List<string>();
            IList<object> qry = clientDao.QuerySingleColumn(strQ, null);

            if (qry != null)
            {
                foreach (object item in qry)
                {
                    if (!string.IsNullOrEmpty(item as string)) labelList.Add(item as string);
                }


            }
            return labelList;
        }

        private IList<ClientItem> QryToItems(IList<object[]> qry)
        {
            IList<ClientItem> result = new List<ClientItem>();
            foreach (object[] row in qry)
            {
                result.Add(RowToObj(row));
            }
            return result;

        }

        /// <summary>
        /// Reads columns by index in baseQry's select order: 0 is Id, 18 IsActive, 21 and 22
        /// ClientInfo points and credits. Changing baseQry's column list means renumbering here.
        /// </summary>
        private ClientItem RowToObj(object[] row)
        {
            ClientItem obj = new ClientItem();
            obj.Id = row[0] as string;
            obj.PatientNo = Convert.ToInt32(row[1]);
            obj.FirstName = row[2] as string;
            obj.LastName = row[3] as string;
            obj.Gender = EnumUtil.StrToEnum<Gender>((string)row[4]);
            obj.BirthDate = row[5] as string;
            obj.Title = row[6] as string;
            obj.Adrs = row[7] as string;
            obj.City = row[8] as string;
            obj.Province = row[9] as string;
            obj.Country = row[10] as string;
            obj.PostCode = row[11] as string;
            obj.HomePhone = row[12] as string;
            obj.WorkPhone = row[13] as string;
            obj.CellPhone = row[14] as string;
            obj.Email = row[15] as string;
            obj.Other = row[16] as string;
            obj.Notes = row[17] as string;
            // IsActive is read through its text form: 1 gives true, while 0 or text that does not
            // parse as an integer leaves activeFlag at 0 and gives false.
            int activeFlag = 0;
            int.TryParse(row[18].ToString(), out activeFlag);
            obj.IsActive = activeFlag > 0;
            obj.FileNo = row[19] as string;
            obj.Label = row[20] as string;
            obj.InStorePoint = Convert.ToDecimal(row[21]);
            obj.InStoreCredit = Convert.ToDecimal(row[22]);
            return obj;
        }

        public int getClientCount()
        {
            // Counts every client with no status filter, taking the number from the first row's
            // text.
            string strQ = @"select count(id) from client";
            IList<object> qry = clientDao.QuerySingleColumn(strQ, null);
            return Convert.ToInt16(qry[0].ToString());
        }

        /// <summary>
        /// "first 100" caps each Search result at 100 rows. The left join keeps clients without a
        /// ClientInfo row, whose points and credits are then empty. The trailing space lets where
        /// clauses be appended.
        /// </summary>
        private string baseQry = @"select first 100 c.Id
            ,c.PatientNo
            ,  c.FirstName
            , c.LastName
            , c.Gender
            , c.birthdate
            , c.title 
            , c.adrs
            , c.city
            , c.province 
            , c.country
            ,c.postcode
            ,c.homephone
            , c.workphone
            ,c.cellphone
            ,c.email
            ,c.other
            ,c.notes
            ,c.isactive
            , c.FileNo
            , c.Label
            , ci.Points
            , ci.Credits
            from Client c left join ClientInfo ci on ci.ClientId = c.Id ";
    }


}

/*
 * Handles appointments. All reads use one joined SQL query (baseQry), and QryToItems maps its rows
 * by position into ApptItem. findAppts adds optional filters whose clauses and named parameters
 * are built in two parallel passes. Status moves only through the dedicated methods: CheckInAppt
 * takes NEW to PROCESSING, CloseAppt takes PROCESSING to CLOSED and creates a sale record,
 * CancelAppt takes NEW or PROCESSING to CANCELLED, and ReopenAppt takes CANCELLED back to NEW.
 * Every method that changes an appointment loads it by id first and does nothing if it is missing.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.Util;
using Dao;
using Dao.Generic;
using Dto;
using AppResource;

namespace Service{
	public class ApptService : BaseService, IApptService {

		public IApptDao apptDao { get; set; }
		public ITaxItemDao taxItemDao { get; set; }
		public IAppSettingDao settingDao { get; set; }
		public IMyServService servService { get; set; }
		public ISaleRecordService saleService { get; set; }
		public IResourceService resourceService { get; set; }

		public ApptDto getApptById(string id) {
			Appt appt = apptDao.Get(id);
			if(appt == null) return null;
			return appt.TranslateTo<ApptDto>();
		}
		
		/// <summary>
		/// A null or empty id returns null without querying; otherwise it returns the first
		/// matching row or null.
		/// </summary>
		public ApptItem getApptItemById(string id){
			if(string.IsNullOrEmpty(id)) return null;
			
			string qry = this.baseQry +
				"where a.Id = :id";
			Dictionary<string, object> qParams = new Dictionary<string, object>();
			qParams.Add("id", id);
			IList<object[]> result = apptDao.QueryList(qry, qParams);
			
			ApptItem[] items = QryToItems(result);
			return items.Length>0 ? items[0] : null;
		}
		
		public Boolean apptExist(String id){
			if(string.IsNullOrEmpty(id)) return false;
			return apptDao.Get(id) != null;
		}
		
		/// <summary>
		/// Each index matches a column position in baseQry's select list, so the two must change
		/// together.
		/// </summary>
		private ApptItem[] QryToItems(IList<object[]> qry){
			ApptItem[] items = new ApptItem[qry.Count];
			int i = 0;
			foreach(object[] values in qry){
				ApptItem item = new ApptItem();
				item.Id = values[0] as String;
				item.ApptNo = (int) values[1];
				item.ResourceId = values[2] as String;
				item.ClientId = values[3] as String;
				item.ClientStr = values[5] as String + ", " +	//Last Name
								 values[4] + " (" + values[6] +	")";  // First Name (patientno)
				item.ServiceName = values[7] as String;
				// Convert turns null into 0, so an appointment with no Appt_Invoice row gets
				// InvoiceNo, InvoiceTotal and Paid all set to 0.
				item.Fee = Convert.ToDecimal(values[8]);
				item.StartTime = (DateTime) values[9];
				item.EndTime = (DateTime) values[10];
				item.Status = EnumUtil.StrToEnum<ApptStatus>((String) values[11]);
				item.Remark = values[12] as String;
				item.InvoiceId = values[13] as String;
				item.InvoiceNo = Convert.ToInt16(values[14]);
				item.InvoiceTotal = Convert.ToDecimal(values[15]);
				item.Paid = Convert.ToDecimal(values[16]);
				item.ServiceId = values[17] as String;
				item.CloseAt = (values[18] != null) ? (DateTime) values[18] : (DateTime?) null;
				// Gives "last, first" when the staff last name is present and only the first name
				// otherwise; AssitBy below does the same for the secondary resource.
				item.ProvidedBy = values[20] !=null ? values[20] as String + ", " + values[19]: values[19] as String;
				item.ClientContactStr = SchedulerResource.C_Contact+": ";
				// Null contact columns are left out before the list is turned into text.
				List<String> contacts = new List<String>();
				if(values[21] != null) contacts.Add(values[21] as String); //client.HomePhone
				if(values[22] != null) contacts.Add(values[22] as String); //client.Workphone
				if(values[23] != null) contacts.Add(values[23] as String); //client.Cellphone
				if(values[24] != null) contacts.Add(values[24] as String); //client.Email
				item.ClientContactStr = item.ClientContactStr + contacts.ListToStr();
				item.SecResourceId = values[25] as String;
				item.AssitBy = values[27] !=null ? values[27] as String + ", " + values[26]: values[26] as String;
				item.CustNote = values[28] as string;	//Client.Notes
				item.CustFileNo = values[29] as string; //Client.FileNo
				item.VenderId = values[30] as string;
				item.VenderName = values[31] as string;
				items[i] = item;
				i++;
			}
			return items;
		}

		public ApptItem[] findApptsInProcessing(DateTime? startDate, DateTime? endDate, string resourceId, string customerId, string locationId) {
			return this.findAppts(startDate, endDate, resourceId, customerId, ApptStatus.PROCESSING, locationId);
		}

		public ApptItem[] findAppts(DateTime? startDate, DateTime? endDate, string resourceId, string locationId) {
			return this.findAppts(startDate, endDate, resourceId, null, null, locationId);
		}		

		/// <summary>
		/// Conditions are added to the query text only for the filters that are given. Every clause
		/// added here needs a matching entry added to qParams below under the same name.
		/// </summary>
		public ApptItem[] findAppts(DateTime? startDate, DateTime? endDate, string resourceId, string customerId, ApptStatus? status, string locationId, bool includeSecResoruce = false, string serviceId=null, string custName=null, string custPhoneEmail=null){
			String qry = baseQry + 
				"where 1=1 ";
			// With both dates given, this keeps appointments that overlap the range. A start of
			// day D at 14:00 and an end of day E become D 00:00 and E+1 00:00, so an appointment
			// running from the evening before D into D is still included.
			if(startDate != null && endDate != null) {
				qry = qry + "and not (a.EndTime <= :startDate or a.StartTime >= :endDate) ";
			}else {
				// With only one date, the filter is on StartTime alone, and the end day is
				// inclusive because it is pushed to the next midnight.
				if(startDate != null) {
					qry = qry + "and a.StartTime >= :startDate ";
				}
				if(endDate != null) {
					qry = qry + "and a.StartTime < :endDate ";
				}
			}
			
			if(!string.IsNullOrEmpty(resourceId)){
				// With includeSecResoruce set, the resource also matches appointments where it is
				// the secondary resource.
				if(includeSecResoruce) qry = qry + "and (a.ResourceId = :resourceId or a.SecResourceId = :resourceId) ";
				else qry = qry + "and a.ResourceId = :resourceId ";
			}
			if(!string.IsNullOrEmpty(serviceId)){
				qry = qry + "and a.ServiceId = :serviceId ";
			}
			if(!string.IsNullOrEmpty(customerId)){
				qry = qry + "and a.ClientId = :customerId ";
			}
			if(status != null){
				qry = qry + "and a.Status = :status ";
			}
			if(!string.IsNullOrEmpty(locationId)){
				qry = qry + "and a.VenderId = :locationId ";
			}
			if(!string.IsNullOrEmpty(custName)){
				// Matches against first name joined to last name with nothing between them. The
				// parameter below has its spaces removed, so "jo an" becomes "%JOAN%".
				qry = qry + "and UPPER(c.firstname||c.lastname) like :custName ";
			}
			if(!string.IsNullOrEmpty(custPhoneEmail)){
				qry = qry + "and (UPPER(c.HomePhone) like :custPhoneEmail or UPPER(c.WorkPhone) like :custPhoneEmail or UPPER(c.CellPhone) like :custPhoneEmail or UPPER(c.Email) like :custPhoneEmail) ";
			}
			
			// Newest created first, whatever the date filter.
			qry = qry + "order by a.CreatedAt desc";
			
			Dictionary<string, object> qParams = new Dictionary<string, object>();
			if(startDate != null)
				qParams.Add("startDate", startDate.Value.Date);
			if(endDate != null)
				qParams.Add("endDate", endDate.Value.Date.AddDays(1));
			if(!string.IsNullOrEmpty(resourceId)){
				qParams.Add("resourceId", resourceId);
			}
			if(!string.IsNullOrEmpty(serviceId)){
				qParams.Add("serviceId", serviceId);
			}
			if(!string.IsNullOrEmpty(customerId)){
				qParams.Add("customerId", customerId);
			}
			if(status != null){
				// The status is compared by its enum name.
				qParams.Add("status", status.ToString());
			}
			if(!string.IsNullOrEmpty(locationId)){
				qParams.Add("locationId", locationId);
			}
			if(!string.IsNullOrEmpty(custPhoneEmail)){
				qParams.Add("custPhoneEmail", "%"+ custPhoneEmail.ToUpper() +"%");
			}
			if(!string.IsNullOrEmpty(custName)){
				qParams.Add("custName", "%"+ custName.Trim().Replace(" ", "").ToUpper() +"%");
			}			
			
			IList<object[]> result = apptDao.QueryList(qry, qParams);
			return QryToItems(result);
		}

		/// <summary>
		/// First finds the OrderIds of the sale records linked to the invoice's lines, then loads
		/// those appointments. A null invoice id is sent as "", and no ids returns an empty array.
		/// </summary>
		public ApptItem[] findApptsByInvoice(String InvoiceId){
			String qry = "select sr.orderid from invoiceline il left join salerecord sr on il.refid = sr.id where il.invoiceid = :invoiceId";
			Dictionary<string, object> qParams = new Dictionary<string, object>();
			qParams.Add("invoiceId", InvoiceId ?? "");
			IList<object> result = apptDao.QuerySingleColumn(qry, qParams);
			if(result == null || result.Count == 0) return new ApptItem[0];
			

			String apptQry = this.baseQry +
				"where a.Id in (";
			Dictionary<string, object> idParams = new Dictionary<string, object>();
			int i = 0;
			// Uses one named parameter per id, so three ids give "in (:id0,:id1,:id2)".
			foreach(object id in result){
				if(i > 0) apptQry += ",";
				apptQry = apptQry + ":id" + i;
				idParams.Add("id" + i, Convert.ToString(id));
				i++;
			}
			apptQry += ")";

			return this.QryToItems(apptDao.QueryList(apptQry, idParams));
		}

		/// <summary>
		/// Copies the fields from data, then replaces the audit fields, so any UpdatedAt or
		/// UpdatedBy that data carried is cleared.
		/// </summary>
		public void createAppt(ApptItem data, string op){
			Appt appt = new Appt();
			appt.PopulateWith(data);
			appt.CreatedAt = DateTime.Now;
			appt.CreatedBy = op;
			appt.UpdatedAt = null;
			appt.UpdatedBy = null;
			
			apptDao.Save(appt);
			logger.Log(SchedulerResource.Log_Appt_Create, op, LogType.USER, appt.Id);
		}
		
		/// <summary>
		/// A CLOSED or CANCELLED appointment keeps its client, times, fee, staff and service; only
		/// Remark and the audit fields change. Status is never changed here.
		/// </summary>
		public void updateAppt(ApptItem data, string op) {
			Appt appt = apptDao.Get(data.Id);
			if(appt != null){
				if(!appt.Status.Equals(ApptStatus.CLOSED) && !appt.Status.Equals(ApptStatus.CANCELLED)){
					appt.ClientId = data.ClientId;
					appt.EndTime = data.EndTime;
					appt.Fee = data.Fee;
					appt.ResourceId = data.ResourceId;	
					appt.SecResourceId = data.SecResourceId;
					appt.ServiceId = data.ServiceId;
					appt.ServiceName = data.ServiceName;
					appt.StartTime = data.StartTime;
				}
				
				appt.UpdatedAt = DateTime.Now;
				appt.UpdatedBy = op;
				appt.Remark = data.Remark;
				
				apptDao.Update(appt);
			}
		}
		
		public void CancelAppt(String apptId, String op){
			Appt appt = apptDao.Get(apptId);
			if(appt != null){
				// Only NEW or PROCESSING appointments can be cancelled; any other status throws
				// with the id and current status.
				if(!appt.Status.Equals(ApptStatus.NEW) && !appt.Status.Equals(ApptStatus.PROCESSING))
					throw new System.Exception(SchedulerResource.ErrMsg_Appt_CancelAppt+" [ ID="+apptId+ ", " + SchedulerResource.C_Status + "="+appt.Status +"]");
				
				appt.Status = ApptStatus.CANCELLED;
				appt.UpdatedAt = DateTime.Now;
				appt.UpdatedBy = op;

				apptDao.Update(appt);
				logger.Info(SchedulerResource.Log_Appt_Cancel, appt.Id, op);
			}
		}
		
		[UnitOfWork]
		public string CloseAppt(String apptId, String op){
			string saleId = null;
			Appt appt = apptDao.Get(apptId);
			
			if(appt != null){
				if(!appt.Status.Equals(ApptStatus.PROCESSING))
					throw new System.Exception(SchedulerResource.ErrMsg_Appt_CloseAppt+" [ ID="+apptId+ ", " + SchedulerResource.C_Status + "="+appt.Status +"]");
				
				//Create saleRecord
				SaleRecordDto sr = saleService.getSaleItemByOrderItemId(apptId);
				if(sr != null)
					throw new System.Exception("Sale record already exist for this appt ["+ sr.Id +"]");
				
				// The service must exist because its tax flags decide which taxes go on the sale.
				ServiceDto serv = servService.getServiceById(appt.ServiceId);
				if(serv == null)
					throw new System.Exception("Service not foun for this appt ["+appt.ApptNo+"]");
				
				ResourceInfoDto staff = resourceService.findResourceById(appt.ResourceId);
				
				SaleRecordDto sale = new SaleRecordDto();
				sale.CreatedAt = DateTime.Now;
				sale.CreatedBy = op;
				sale.OrderId = apptId;
				sale.ClientId = appt.ClientId;
				sale.UnitPrice = appt.Fee;
				sale.UnitCost = 0;
				sale.Qty = 1;
				sale.ProductName = appt.ServiceName;
				sale.ProductInfo = appt.StartTime.ToString() +" ~ "+ appt.EndTime.ToString() +" " + staff.Desc;
				sale.ProductId = appt.ServiceId;
				sale.SoldBy = appt.ResourceId;
				// Commission uses the length of the appointment in minutes, so 10:00 to 11:30
				// passes 90.
				sale.Commission = saleService.CalculateCommission(appt.ResourceId, appt.Fee, (appt.EndTime - appt.StartTime).TotalMinutes);
				sale.VenderId = appt.VenderId;
				
				IList<TaxItem> taxes = taxItemDao.List();
				// Every tax item that the service has is added by name and value.
				foreach(TaxItem ti in taxes){
					if(serv.HasTax(ti.Id))
						sale.AddTax(ti.Name, ti.TaxValue);
				}
				
				List<SaleRecordDto> srList = new List<SaleRecordDto>();
				srList.Add(sale);
				// The sale is created before the status changes, so the appointment becomes CLOSED
				// only after createSaleRecord returns. sale.Id is read once that call has
				// finished.
				saleService.createSaleRecord(srList, op);

				saleId = sale.Id;
				appt.Status = ApptStatus.CLOSED;
				appt.UpdatedAt = DateTime.Now;
				appt.UpdatedBy = op;
				appt.CloseAt = DateTime.Now;
				apptDao.Update(appt);
				logger.Info(SchedulerResource.Log_Appt_Close, appt.Id, op);
			}
			
			return saleId;
		}

		public void CheckInAppt(String apptId, String op){
			Appt appt = apptDao.Get(apptId);
			if(appt != null){
				// Check-in is allowed only from NEW and moves the appointment to PROCESSING.
				if(!appt.Status.Equals(ApptStatus.NEW))
					throw new System.Exception(SchedulerResource.ErrMsg_Appt_CheckInAppt+" [ ID="+apptId+ ", " + SchedulerResource.C_Status + "="+appt.Status +"]");

				appt.Status = ApptStatus.PROCESSING;
				appt.UpdatedAt = DateTime.Now;
				appt.UpdatedBy = op;
				
				apptDao.Update(appt);
				logger.Info(SchedulerResource.Log_Appt_Checkin, appt.Id, op);
			}
		}
		
		public void ReopenAppt(String apptId, String op){
			Appt appt = apptDao.Get(apptId);
			if(appt != null){
				// Only a CANCELLED appointment can be reopened, and it goes back to NEW.
				if(!appt.Status.Equals(ApptStatus.CANCELLED))
					throw new System.Exception("Can't reopen, status:"+appt.Status);
				
				appt.Status = ApptStatus.NEW;
				appt.UpdatedAt = DateTime.Now;
				appt.UpdatedBy = op;
				
				apptDao.Update(appt);
				logger.Info(SchedulerResource.Log_Appt_Reopen, appt.Id, op);
			}
		}

		public int getApptCount() {
			// Counts every appointment, including cancelled ones.
			string qry = "select count(id) from appt";
			IList<object> values = apptDao.QuerySingleColumn(qry, null);
			return Convert.ToInt32(values[0].ToString());
		}
		
		public decimal getApptValue() {
			// Leaves out cancelled appointments. A sum over no rows comes back null, and that is
			// returned as 0.
			string qry = "select sum(fee) from appt where Status <> 'CANCELLED'";
			IList<object> values = apptDao.QuerySingleColumn(qry, null);
			if(values == null || values.Count == 0 || values[0] == null) return 0;
			return Convert.ToDecimal(values[0].ToString ());
		}
		
		/// <summary>
		/// The left joins keep appointments that have no client, staff, secondary resource, vender
		/// or invoice row, with those columns null. The order of the select list is what QryToItems
		/// depends on.
		/// </summary>
		private string baseQry = "select a.Id, a.apptno, a.Resourceid, c.Id as ClientId, c.firstname, c.lastname,  c.patientno, a.servicename, a.fee, a.starttime, a.endtime, a.status, a.remark, ai.invoiceid, ai.invoiceno, ai.total, ai.paid, a.serviceId, a.closeAt, ri.FirstName as rFirstName, ri.LastName as rLastName, c.HomePhone, c.WorkPhone, c.CellPhone, c.Email, a.SecResourceId, sri.FirstName as srFirstName, sri.LastName as srLastName, c.Notes, c.FileNo, a.VenderId, v.Name as VenderName " +
								 "from Appt a " +
								 "left join VenderCfg v on v.Id = a.VenderId " +
								 "left join Client c on c.Id = a.clientid " +
								"left join ResourceInfo ri on ri.Id = a.ResourceId " +
								"left join ResourceInfo sri on sri.Id = a.SecResourceId " +
								"left join Appt_Invoice ai on ai.id = a.id " ;
	}

}

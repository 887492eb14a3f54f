/*
 * Holds one named tax tied to a sale record by SaleRecordId, with a decimal TaxValue and Amount.
 * The properties are virtual for NHibernate proxies.
 */
using Dao.Generic;

namespace Dao 
{
	public  class SaleRecordTaxItem : Identifiable
	{
		private string saleRecordId;
		private string name;
		private decimal taxValue;
		private decimal amount;
		
		public virtual string SaleRecordId {
			get {return saleRecordId;}
			set {saleRecordId = value;}
		}
		
		public virtual string Name {
			get {return name;}
			set {name = value;}
		}
		
		public virtual decimal TaxValue {
			get {return taxValue;}
			set {taxValue = value;}
		}
		
		public virtual decimal Amount {
			get {return amount;}
			set {amount = value;}
		}
	}
}

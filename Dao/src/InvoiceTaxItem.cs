/*
 * Holds one named tax tied to an invoice line by InvoiceLineId, with a decimal TaxValue and
 * Amount. The properties are virtual so NHibernate can proxy the entity.
 */
using Dao.Generic;

namespace Dao 
{
	public  class InvoiceTaxItem : Identifiable
	{
		private string invoiceLineId;
		private string name;
		private decimal taxValue;
		private decimal amount;
		
		public virtual string InvoiceLineId {
			get {return invoiceLineId;}
			set {invoiceLineId = value;}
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

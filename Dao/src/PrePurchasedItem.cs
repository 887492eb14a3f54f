/*
 * Tracks a named item for a client with a decimal ItemValue, an int ConvertedPoints count, a RefId
 * and the SourceInvoiceId it links to. It derives from Trackable, whose CreatedAt the DAO sorts
 * on.
 */
using Dao.Generic;

namespace Dao 
{
	public  class PrePurchasedItem : Trackable
	{
		private string clientId;
		private string name;
		private decimal itemValue;
		private int convertedPoints;
		private string refId;
		private string sourceInvoiceId;
	

		public virtual string ClientId {
			get {return clientId;}
			set {clientId = value;}
		}
		
		public virtual string Name {
			get {return name;}
			set {name = value;}
		}
		
		public virtual decimal ItemValue {
			get {return itemValue;}
			set {itemValue = value;}
		}
		
		/// <summary>
		/// ConvertedPoints is an int kept beside the decimal ItemValue, and this class computes
		/// neither from the other.
		/// </summary>
		public virtual int ConvertedPoints {
			get {return convertedPoints;}
			set {convertedPoints = value;}
		}
		
		public virtual string RefId {
			get {return refId;}
			set {refId = value;}
		}


		public virtual string SourceInvoiceId {
			get { return sourceInvoiceId; }
			set { sourceInvoiceId = value; }
		}
	}
}

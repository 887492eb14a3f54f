/*
 * Configurable payment method with a Name, a display Label, IsEnabled and DoReceive flags, and the
 * BkColor and AssoTo strings. The properties are virtual for NHibernate proxies.
 */
using Dao.Generic;

namespace Dao 
{
	public class PaymentMethod : Identifiable
	{
		private string name;
		private string label;
		private bool isEnabled;
		private bool doReceive;
		private string bkColor;
		private string assoTo;
		
		public virtual string Name {
			get {return name;}
			set {name = value;}
		}		
		
		public virtual string Label {
			get {return label;}
			set {label = value;}
		}		
		
		/// <summary>
		/// IsEnabled and DoReceive are separate flags, and nothing in this class ties one to the
		/// other.
		/// </summary>
		public virtual bool IsEnabled {
			get {return isEnabled;}
			set {isEnabled = value;}
		}		
		
		public virtual bool DoReceive {
			get {return doReceive;}
			set {doReceive = value;}
		}		
		
		public virtual string BkColor {
			get {return bkColor;}
			set {bkColor = value;}
		}		
		
		public virtual string AssoTo {
			get {return assoTo;}
			set {assoTo = value;}
		}
	}
}

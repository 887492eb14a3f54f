/*
 * Persistent product derived from Trackable. It holds name, code and barcode, measure data, price
 * and cost, an active flag, a Taxs string, a stock quantity and merge details. It is marked
 * Serializable, and each property is virtual over a plain backing field so NHibernate can proxy
 * it.
 */
using System;
using Dao.Generic;

namespace Dao
{
	[Serializable]
	public class MyProduct : Trackable
	{
		private string name;
		private string code;
		private string barCode;
		private int measureQuantity;
		private string measureType;
		/// <summary>
		/// MeasureTypeDisplay is stored apart from MeasureType, and nothing here keeps the two in
		/// step.
		/// </summary>
		private string measureTypeDisplay;
		private string info;
		private decimal price;
		private decimal cost;
		private bool isActive;
		/// <summary>
		/// Taxes are held as one string, and this class sets no format for it.
		/// </summary>
		private string taxs;
		/// <summary>
		/// Quantity is decimal, unlike the int MeasureQuantity, so it can hold fractional amounts.
		/// </summary>
		private decimal quantity;
        /// <summary>
        /// MergedInAt is nullable, so null leaves the merge time unset.
        /// </summary>
        private DateTime? mergedInAt;
        private string mergedInBy;


        #region Properties

        public virtual string Name {
			get { return name;}
			set { name = value;}
		}

		public virtual string Code {
			get { return code; }
			set { code = value; }
		}

		public virtual string Barcode {
			get { return barCode; }
			set { barCode = value; }
		}

		public virtual int MeasureQuantity {
			get { return measureQuantity; }
			set { measureQuantity = value; }
		}

		public virtual string MeasureType {
			get { return measureType; }
			set { measureType = value; }
		}

		public virtual string MeasureTypeDisplay {
			get { return measureTypeDisplay; }
			set { measureTypeDisplay = value; }
		}

		public virtual string Info {
			get { return info; }
			set { info = value; }
		}

		public virtual decimal Price {
			get { return price; }
			set { price = value; }
		}

		public virtual decimal Cost {
			get { return cost; }
			set { cost = value; }
		}

		public virtual bool IsActive {
			get { return isActive; }
			set { isActive = value; }
		}

		public virtual string Taxs {
			get { return taxs; }
			set { taxs = value; }
		}

		public virtual decimal Quantity {
			get { return quantity; }
			set { quantity = value; }
		}

		public virtual DateTime? MergedInAt {
			get { return mergedInAt; }
			set { mergedInAt = value; }
		}

		public virtual string MergedInBy {
			get { return mergedInBy; }
			set { mergedInBy = value; }
		}
		#endregion
	}
}

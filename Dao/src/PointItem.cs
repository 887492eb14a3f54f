/*
 * Records Points for a client, identified by ClientId, with a Description. SourceName and SourceId
 * name the source of the entry. It derives from Trackable.
 */
using Dao.Generic;

namespace Dao 
{
	public class PointItem : Trackable
	{
		private string clientId;
		private string description;
		private int points;
		private string sourceName;
		private string sourceId;


		public virtual string ClientId {
			get {return clientId;}
			set {clientId = value;}
		}
		
		public virtual string Description {
			get {return description;}
			set {description = value;}
		}
		
		/// <summary>
		/// Points is a signed int, so the type allows negative entries as well as positive ones.
		/// </summary>
		public virtual int Points {
			get {return points;}
			set {points = value;}
		}


		public virtual string SourceName {
			get { return sourceName; }
			set { sourceName = value; }
		}

		public virtual string SourceId {
			get { return sourceId; }
			set { sourceId = value; }
		}
	}
}

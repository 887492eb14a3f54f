/*
 * Records a lock on an item: the item's id, the LockedAt time, and the holder by both LockedBy and
 * LockedById. The properties are virtual so NHibernate can proxy the entity.
 */
using System;
using Dao.Generic;

namespace Dao 
{
	public class ItemLock : Identifiable
	{
		private string itemId;
		private DateTime lockedAt;
		private string lockedBy;
		private string lockedById;
		
		public virtual string ItemId {
			get {return itemId;}
			set {itemId = value;}
		}
		
		
		public virtual DateTime LockedAt {
			get {return lockedAt;}
			set {lockedAt = value;}
		}
		
		public virtual string LockedBy {
			get {return lockedBy;}
			set {lockedBy = value;}
		}
		
		public virtual string LockedById {
			get {return lockedById;}
			set {lockedById = value;}
		}
	}
}

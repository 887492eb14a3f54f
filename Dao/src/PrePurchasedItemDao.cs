/*
 * Data access for PrePurchasedItem with a string id, adding a per-client listing.
 */
using System.Collections.Generic;
using Dao.Generic;

namespace Dao 
{
	public class PrePurchasedItemDao : HibernateDao<PrePurchasedItem, string>, IPrePurchasedItemDao
	{
		/// <summary>
		/// Filters on ClientId and sorts by CreatedAt descending, so the newest item comes first.
		/// The list is empty for a client with no items.
		/// </summary>
		public IList<PrePurchasedItem> GetAllByClient(string cliendId)
		{
			return CurrentSession.QueryOver<PrePurchasedItem>()
				.Where(p => p.ClientId == cliendId)
				.OrderBy(a => a.CreatedAt).Desc.List();
		}
	}
}

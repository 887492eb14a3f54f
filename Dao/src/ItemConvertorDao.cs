/*
 * Data access for ItemConvertor with a string id, adding a lookup by product id.
 */
using System.Collections.Generic;
using System.Linq;
using Dao.Generic;
using NHibernate;
using NHibernate.Criterion;

namespace Dao
{
	public class ItemConvertorDao : HibernateDao<ItemConvertor, string>, IItemConvertorDao
	{ 
		/// <summary>
		/// Queries the current session with QueryOver and returns every ItemConvertor whose ProdId
		/// equals prodId, in no set order. The list is empty when none match.
		/// </summary>
		public IList<ItemConvertor> FindByProdId(string prodId)
		{
			
			return CurrentSession.QueryOver<ItemConvertor>()
					.Where(p => p.ProdId == prodId)
					.List<ItemConvertor>();
		}
	}
}

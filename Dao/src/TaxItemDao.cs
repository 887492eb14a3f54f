/*
 * Gets all its data access from HibernateDao<TaxItem, string>, adding no members.
 */
using Dao.Generic;

namespace Dao 
{
	public class TaxItemDao : HibernateDao<TaxItem, string>, ITaxItemDao
	{
	}
}

/*
 * Gets all its data access from HibernateDao<PointItem, string>, adding no members.
 */
using Dao.Generic;

namespace Dao 
{
	public class PointItemDao : HibernateDao<PointItem, string>, IPointItemDao
	{
	}
}

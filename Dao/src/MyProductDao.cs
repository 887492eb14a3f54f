/*
 * Gets all its data access from HibernateDao<MyProduct, string>, adding no members.
 */
using Dao.Generic;

namespace Dao 
{
	public class MyProductDao : HibernateDao<MyProduct, string>, IMyProductDao
	{
	}
}

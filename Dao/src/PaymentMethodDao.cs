/*
 * Gets all its data access from HibernateDao<PaymentMethod, string>, adding no members.
 */
using Dao.Generic;

namespace Dao 
{
	public class PaymentMethodDao : HibernateDao<PaymentMethod, string>, IPaymentMethodDao
	{
	}
}

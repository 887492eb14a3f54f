using Dao.Generic;

namespace Dao
{
    /// <summary>
    /// Payment methods.
    /// </summary>
    public interface IPaymentMethodDao : IGenericDao<PaymentMethod, string>
    {
    }
}

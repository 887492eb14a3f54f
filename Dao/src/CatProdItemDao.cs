/*
 * Category-product link data access using only the generic HibernateDao operations.
 */
namespace Dao
{
    public class CatProdItemDao : Generic.HibernateDao<CatProdItem, string>, ICatProdItemDao
    {
    }
}

namespace Common
{
    /// <summary>Kind of an in-store transaction, stored as its member name; a payment method tied to in-store credit holds CREDIT_IN in AssoTo.</summary>
    public enum InStoreType { CREDIT_IN, POINT_IN, ITEM_IN }
}

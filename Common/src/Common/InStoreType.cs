namespace Common
{
    /// <summary>Kind of an in-store transaction, stored as its member name. Credit is read where CREDIT_IN is written (GAPS.md 8.1).</summary>
    public enum InStoreType { CREDIT_IN, POINT_IN, ITEM_IN, Credit }
}

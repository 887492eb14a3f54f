namespace Common
{
    /// <summary>Stored as text in ItemConvertor.Action; the code names no member.</summary>
    public enum ItemConvertAction { }
}

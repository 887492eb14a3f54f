namespace Common.Util
{
    public static class StrUtil
    {
        /// <summary>The amount in the current culture's currency format.</summary>
        public static string ToCurrency(decimal d)
        {
            return string.Format("{0:C}", d);
        }
    }
}

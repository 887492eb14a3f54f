namespace Common
{
    public static class SupportedCulture
    {
        public const string EnglishUS = "en-US";
        public const string ChineseCHS = "zh-CN";

        /// <summary>The culture the program chose at start-up.</summary>
        public static string currentCulture = EnglishUS;
    }
}

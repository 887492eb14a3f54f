namespace Common.Util
{
    /// <summary>The running product and its versions.</summary>
    public class ProdManager
    {
        private static readonly ProdManager instance = new ProdManager();

        private ProdManager() { }

        public static ProdManager Instance { get { return instance; } }

        public MyProduct CurrentProd { get; set; }

        public string ProductVer { get { return "2.2.2"; } }

        /// <summary>The database version this program expects.</summary>
        public string DbVersion { get { return "2.2.2"; } }

        public string ProductInfo { get { return "Version " + ProductVer + ", database " + DbVersion; } }

        /// <summary>The product with its licence state, e.g. "RSched (expired)" or "Doc (licensed, 30 days left)".</summary>
        public string ProductToName(MyProduct prod, LicenseStatus status, int daysLeft)
        {
            if (status == LicenseStatus.Good)
                return prod + (daysLeft >= 0 ? " (licensed, " + daysLeft + " days left)" : " (licensed)");
            if (status == LicenseStatus.Expired) return prod + " (expired)";
            if (status == LicenseStatus.InvalidKey) return prod + " (invalid key)";
            return prod + " (trial)";
        }
    }
}

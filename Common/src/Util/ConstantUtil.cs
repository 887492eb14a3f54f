namespace Common.Util
{
    public static class ConstantUtil
    {
        /// <summary>Names of the two root categories (CATITEM rows with no parent).</summary>
        public const string SERVICE_ROOT_NAME = "SERVICE_ROOT";
        public const string REGULAR_ROOT_NAME = "REGULAR_ROOT";

        public static string getApptStatusString(ApptStatus st)
        {
            return st.ToString();
        }

        public static string getPermissionLabel(Permission p)
        {
            return p.ToString();
        }
    }
}

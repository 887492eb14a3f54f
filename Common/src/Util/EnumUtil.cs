using System;

namespace Common.Util
{
    public static class EnumUtil
    {
        /// <summary>Parses a member name, ignoring case.</summary>
        public static T StrToEnum<T>(string s) where T : struct
        {
            return (T)Enum.Parse(typeof(T), s, true);
        }
    }
}

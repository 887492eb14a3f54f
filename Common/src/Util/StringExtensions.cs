using System;
using System.Collections.Generic;

namespace Common.Util
{
    public static class StringExtensions
    {
        public static bool EqualsIgnoreCase(this string s, string other)
        {
            return string.Equals(s, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>SHA1 of the UTF-8 text as 40 lower-case hex digits.</summary>
        public static string GetSHA1Hash(this string s)
        {
            return AppUtil.HashStringSHA1(s, "");
        }

        /// <summary>The items joined with ", ".</summary>
        public static string ListToStr(this List<string> l)
        {
            return string.Join(", ", l);
        }
    }
}

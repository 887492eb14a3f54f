/*
 * Converts between a Guid and its 22-character URL-safe base64 form. It keeps both forms, so
 * ToString and the implicit string conversion return the short text without encoding again. A
 * Guid's 16 bytes encode to 24 base64 characters, the last two always "==" padding. The Guid
 * constructor drops the padding and swaps '/' and '+'; the string constructor reverses both steps.
 */
using System;

namespace Common.Util
{
    /// <summary>
    /// A Guid written as 22 URL-safe base64 characters ('-' for '+', '_' for '/', no padding),
    /// e.g. "0-FjChs9tk-iiuMqYu7dfw".
    /// </summary>
    [Serializable]
    public struct ShortGuid
    {
        public static readonly ShortGuid Empty = new ShortGuid(Guid.Empty);

        private readonly Guid guid;
        private readonly string value;

        public ShortGuid(Guid g)
        {
            guid = g;
            value = Convert.ToBase64String(g.ToByteArray()).Substring(0, 22).Replace("/", "_").Replace("+", "-");
        }

        public ShortGuid(string value)
        {
            this.value = value;
            // A null value throws at Replace. A string that is not 22 valid characters makes
            // FromBase64String or the Guid constructor throw.
            guid = new Guid(Convert.FromBase64String(value.Replace("_", "/").Replace("-", "+") + "=="));
        }

        public Guid Guid { get { return guid; } }

        public static ShortGuid NewGuid()
        {
            return new ShortGuid(Guid.NewGuid());
        }

        public override string ToString()
        {
            return value;
        }

        public static implicit operator string(ShortGuid g)
        {
            return g.value;
        }
    }
}

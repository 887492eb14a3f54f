using System;

namespace Common.AppException
{
    /// <summary>An account with this name exists already; the message is the name.</summary>
    public class DupAccountNameException : Exception
    {
        public DupAccountNameException(string msg) : base(msg) { }
    }
}

/*
 * A plain Exception subtype that carries only a message.
 */
using System;

namespace Common.AppException
{
    public class AccountException : Exception
    {
        public AccountException(string msg) : base(msg) { }
    }
}

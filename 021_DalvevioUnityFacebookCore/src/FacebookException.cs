/*
 * Exception that carries a FacebookErrorCode, so callers can tell a cancelled login from a failed
 * one. The message-only constructor sets the code to LoginFailed.
 */
using System;

namespace Dalvevio.Unity.Facebook.Core
{
    public enum FacebookErrorCode
    {
        UserCancelled,
        LoginFailed
    }

    public sealed class FacebookException : Exception
    {
        public FacebookErrorCode Code { get; private set; }

        public FacebookException(string message) 
            : this(FacebookErrorCode.LoginFailed, message)
        { }

        public FacebookException(FacebookErrorCode code, string message)
            :base(message)
        {
            Code = code;
        }
    }
}

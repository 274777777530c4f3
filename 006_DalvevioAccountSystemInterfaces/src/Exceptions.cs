/*
 * Defines the account system's exceptions: a serializable base exception and a sealed
 * authorization exception that can carry a reason code. The code-taking constructor builds a
 * fixed-format message from the code, passes it to the base, then stores the code; the other
 * constructors leave Code at its default value.
 */
using System;
using System.Runtime.Serialization;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.AccountSystem.Interfaces
{
    [Serializable, Virtual]
    public class AccountSystemException : Exception
    {
        [PublicAPI]
        public AccountSystemException() { }

        public AccountSystemException(string message) : base(message) { }

        public AccountSystemException(string message, Exception inner) : base(message, inner) { }

        protected AccountSystemException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public sealed class AccountSystemAuthorizationException : AccountSystemException
    {
        public AuthorizationErrorReasonCode Code { get; private set; }

        public AccountSystemAuthorizationException() { }

        [PublicAPI]
        public AccountSystemAuthorizationException(AuthorizationErrorReasonCode code) : this(BackwardsCompatibilityMessage(code)) {
            Code = code;
        }

        private static string BackwardsCompatibilityMessage(AuthorizationErrorReasonCode code)
        {
            // The code is formatted by the enum's ToString, so it appears by name, or as its
            // number if it matches no defined member.
            return "Element: sessionhash, ErrorCodes: [" + code + "]";
        }

        public AccountSystemAuthorizationException(string message) : base(message) { }

        public AccountSystemAuthorizationException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Private because the class is sealed, so no derived type needs this constructor.
        /// </summary>
        private AccountSystemAuthorizationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}

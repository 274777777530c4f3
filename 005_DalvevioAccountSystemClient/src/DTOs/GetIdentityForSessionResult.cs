namespace Dalvevio.AccountSystem.Client.DTOs
{
    using System;

    using Dalvevio.AccountSystem.Interfaces.DTOs;
    using Dalvevio.Core.Compatibility.Annotations;

    /// <summary>
    /// Contains the result of getting the identity hash for a given session hash.
    /// </summary>
    [DataOnlyObject]
    public sealed class GetIdentityForSessionResult : AResult
    {
        /// <summary>
        /// The identity that the queried session hash belongs to.
        /// </summary>
        public Guid IdentityHash { get; set; }
    }
}

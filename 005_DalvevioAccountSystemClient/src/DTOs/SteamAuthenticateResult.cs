/*
 * Carries a Steam authentication outcome: a code, a message, an optional Steam error and the
 * session hash.
 */
namespace Dalvevio.AccountSystem.Client.DTOs
{
    using System;

    using Dalvevio.AccountSystem.Interfaces.DTOs;
    using Dalvevio.Core.Compatibility.Annotations;
    using Dalvevio.Core.Compatibility.Interfaces;

    [DataOnlyObject]
    public sealed class SteamAuthenticateResult : IServerResult
    {
        public SteamAuthenticateCode Code { get; set; }
        public string Message { get; set; }
        public SteamError SteamError { get; set; }

        public Guid SessionHash { get; set; }

        string IServerResult.Message
        {
            get
            {
                // Callers reading the interface message get the plain Message only when Steam
                // reported no error; otherwise they get the Steam code and description joined as
                // "code: description".
                if (SteamError == null)
                    return Message;
                return string.Format("{0}: {1}", SteamError.Code, SteamError.Description);
            }
        }
    }
}

/*
 * Holds a session hash and a top-up URL, set once in the constructor, and gives them a two-line
 * text form.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace RENSAREN.Client.Interfaces.AccountSystem
{
    [DataOnlyObject]
    public sealed class ExternalLoginParameters
    {
        public ExternalLoginParameters(Guid sessionHash, string topupUrl)
        {
            SessionHash = sessionHash;
            TopupUrl = topupUrl;
        }

        public string TopupUrl { get; private set; }
        public Guid SessionHash { get; private set; }

        public override string ToString()
        {
            // A null TopupUrl is formatted as empty text instead of throwing.
            return string.Format("TopupEarl: {0},\nSessionHash: {1}", TopupUrl, SessionHash);
        }
    }
}

/*
 * Serializable pair of OAuth access and refresh tokens, both empty strings until a caller sets
 * them.
 */
using System;

namespace FENREREN.Core.Tracking
{
    [Serializable]
    public class OAuthTokens
    {
        public String accessToken { get; set; }
        public String refreshToken { get; set; }

        public OAuthTokens()
        {
            // Set default values
            accessToken = "";
            refreshToken = "";
        }
    }
}

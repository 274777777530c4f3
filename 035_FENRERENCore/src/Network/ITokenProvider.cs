using System;

namespace FENREREN.Core.Network
{
    /// <summary>
    /// Supplies the access token that HttpAsyncClient sends with every request. AccessToken is null
    /// until a token has been generated; GenerateAccessToken calls back with the new token, or
    /// null when none could be had.
    /// </summary>
    internal interface ITokenProvider
    {
        string AccessToken { get; }

        void GenerateAccessToken(Action<string> callback);
    }
}

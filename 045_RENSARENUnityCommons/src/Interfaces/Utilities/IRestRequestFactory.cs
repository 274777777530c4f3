/*
 * Builds REST requests for email and password login, registration with a tag, logout by session
 * hash, and ticket authentication with an app id.
 */
using RENSAREN.Core.Compability.Interfaces.Communication;

namespace RENSAREN.UnityCommons.Interfaces.Utilities
{
    public interface IRestRequestFactory
    {
        RestRequest CreateDalvevioLoginRequest(string email, string password);

        RestRequest CreateRegistrationRequest(string tag, string email, string password);

        RestRequest CreateLogoutRequest(string sessionhash);

        RestRequest CreateSteamAuthenticationRequest(string ticket, string steamAppId, string tag);
    }
}

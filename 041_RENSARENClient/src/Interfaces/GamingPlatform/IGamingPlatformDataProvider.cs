/*
 * Exposes a single flag telling whether Steam is available.
 */
namespace RENSAREN.Client.Interfaces.GamingPlatform
{
    public interface IGamingPlatformDataProvider
    {
        bool IsSteamAvailable { get; }
    }
}

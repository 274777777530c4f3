using System;
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Client.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.RuntimePlatforms
{
    /// <summary>
    /// This class is a runtime platform specific wrapper to access steam client and API's 
    /// and abstract the application from using steam client functionalities directly.
    /// </summary>
    public interface ISteamController : IDisposable
    {
        /// <summary>
        /// Exposes the gaming platform data taken from Steam to the rest of the client.
        /// </summary>
        IGamingPlatformDataProvider GamingPlatformDataProvider { get; }
    }
}

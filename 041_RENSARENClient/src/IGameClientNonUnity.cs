using System;

using RENSAREN.Client.Debugging;

using Dalvevio.UnityWeb;

namespace RENSAREN.Client
{
    /// <summary>
    /// UnityClient subset which is present even if we are not getting online.
    /// </summary>
    public interface IGameClientNonUnity : IDisposable
    {
        /// <summary>
        /// Both members are present even while the client is offline.
        /// </summary>
        IInfoStorage InfoStorage { get; }
        UniWebRequestFactory WebRequestFactory { get; }
    }
}

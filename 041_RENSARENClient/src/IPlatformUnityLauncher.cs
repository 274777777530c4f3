/*
 * A coroutine service that also exposes the current platform object.
 */
using Dalvevio.Platform;
using RENSAREN.UnityCommons;

namespace RENSAREN.Client
{
    public interface IPlatformUnityLauncher : ICoroutineService
    {
        IPlatform Platform { get; }
    }
}

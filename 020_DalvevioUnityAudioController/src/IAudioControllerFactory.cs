using System;

namespace Dalvevio.Unity.AudioController
{
    /// <summary>
    /// Hands out the audio controller; disposing it tears the controller down.
    /// </summary>
    public interface IAudioControllerFactory : IDisposable
    {
        IAudioController GetController();
    }
}

namespace Dalvevio.Unity.AudioController
{
    /// <summary>
    /// Anything that plays sound and can be silenced at once.
    /// </summary>
    public interface IAudioStoppable
    {
        void Stop();
    }
}

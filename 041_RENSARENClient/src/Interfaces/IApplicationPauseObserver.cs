namespace RENSAREN.Client.Interfaces
{
    /// <summary>
    /// Gets notified when the application is paused or resumed.
    /// </summary>
    public interface IApplicationPauseObserver
    {
        /// <summary>
        /// The callback can be used to realize custom behaviour when the application gets paused
        /// </summary>
        void OnApplicationPause(bool paused);
    }
}

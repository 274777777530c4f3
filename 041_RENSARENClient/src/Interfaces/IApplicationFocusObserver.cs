namespace RENSAREN.Client.Interfaces
{
    /// <summary>
    /// Gets notified when the application gains or loses focus.
    /// </summary>
    public interface IApplicationFocusObserver
    {
        /// <summary>
        /// The callback can be used to realize custom behaviour when the application gets or loses focus
        /// </summary>
        void OnApplicationFocusChanged(bool hasFocus);
    }
}

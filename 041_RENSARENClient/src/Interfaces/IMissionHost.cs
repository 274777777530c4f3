using RENSAREN.Client.Interfaces.Mission;

namespace RENSAREN.Client.Interfaces
{
    /// <summary>
    /// An interface which gives access to the mission instance
    /// </summary>
    public interface IMissionHost
    {
        /// <summary>
        /// Current mission instance.
        /// </summary>
        IMissionInstance Mission { get; }
    }
}

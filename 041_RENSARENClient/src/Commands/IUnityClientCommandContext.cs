using RENSAREN.Client.Interfaces.Mission;

namespace RENSAREN.Client.Commands
{
    /// <summary>
    /// An interface to hold type safe access to all the sources that can
    /// serve a command in the Unity ecosystem.
    /// </summary>
    public interface IUnityClientCommandContext
    {
        /// <summary>
        /// Gets the mission instance from the context.
        /// </summary>
        IMissionInstance Mission { get; }
    }
}

using PrilaVik.Generated.Intern.Client;

using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Marker interface indicating that the final interface contains all the parts: generated skeleton class,
    /// events, impl.
    /// </summary>
    public interface IGameworldCommunicationObject : IGameworldCommunicationObjectSkeleton, IGameworldCommunicationObjectImpl, __IGameworldCommunicationObjectAPEvents, IGameworldCommunicationObjectEvents
    {
        /// <summary>
        /// Target that receives the incoming gameworld events.
        /// </summary>
        IGameworldCommunicationTarget CommunicationTarget { get; set; }
    }
}

/*
 * Combines the generated skeleton, the impl facade and the meta gameplay callback interface, and
 * adds .NET events with typed event args, such as OnStartMissionAccepted and OnMadeMatch, next to
 * the lowercase callbacks of IMetaGameplayCommunicationObjectEvents.
 */
using System;

using PrilaVik.Generated.Intern.Client;

using RENSAREN.Client.Interfaces.Events;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Marker interface indicating that the final interface contains all the parts: generated skeleton class,
    /// events, impl.
    /// </summary>
    public interface IMetaGameplayCommunicationObject : IMetaGameplayCommunicationObjectSkeleton, IMetaGameplayCommunicationObjectImpl, __IMetaGameplayCommunicationObjectAPEvents, IMetaGameplayCommunicationObjectEvents
    {
        event EventHandler<MissionInstanceReceivedEventArgs> OnStartMissionAccepted;
        event EventHandler<ResponseEventArgs> OnStartMissionCancelled;
        event EventHandler<MadeMatchEventArgs> OnMadeMatch;
        event EventHandler<AetherShellGeneratedEventArgs> OnAetherShellGenerated;

        /// <summary>
        /// Both response events are marked Obsolete, so any code that subscribes to them gets
        /// compiler warnings.
        /// </summary>
        [Obsolete("Investigate for removal")]
        event EventHandler<ResponseEventArgs> OnLoadoutResponse;

        [Obsolete("Investigate for removal")]
        event EventHandler<ResponseEventArgs> OnInventoryResponse;

        event EventHandler<MessageResponseEventArgs> OnRespondToMessage;
    }
}

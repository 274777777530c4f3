/*
 * Declares the mission-instance object chain. IMissionInstanceCommunicationObject extends the
 * Skeleton with a set-only CommunicationTarget. The Skeleton joins Impl with two event interfaces
 * and an implementation setter, and the user factory builds Impl instances.
 */
using PrilaVik.Generated.Intern.Client;
using RENSAREN.Client.Interfaces.Mission;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IMissionInstanceCommunicationObject : IMissionInstanceCommunicationObjectSkeleton {
        IMissionInstanceCommunicationTarget CommunicationTarget { set; }
    }

    public interface IMissionInstanceCommunicationObjectEvents
    {
        /// <summary>
        /// This is the only callback in this events interface, and it takes no arguments.
        /// </summary>
        void onStartMissionForClients();
    }

    public interface IMissionInstanceCommunicationObjectImpl
    {
        ulong APlayEntityId { get; }
        bool RequiresInit();
    }

    public interface IMissionInstanceCommunicationObjectSkeleton : IMissionInstanceCommunicationObjectImpl, __IMissionInstanceCommunicationObjectAPEvents, IMissionInstanceCommunicationObjectEvents
    {
        void setMissionInstanceCommunicationObjectObject(__IMissionInstanceCommunicationObjectAPImpl impl);
    }

    public interface IMissionInstanceCommunicationObjectUserFactory {
        IMissionInstanceCommunicationObjectImpl CreateMissionInstanceCommunicationObject ();
    }
}

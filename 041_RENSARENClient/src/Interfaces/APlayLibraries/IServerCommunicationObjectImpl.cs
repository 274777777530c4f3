/*
 * Uses the same three-part shape for the server communication object. It has an Impl with an
 * entity id and an init check, a Skeleton that adds event hooks and an implementation setter, and
 * a factory that creates Impl instances.
 */
using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IServerCommunicationObjectImpl
    {
        ulong APlayEntityId { get; }
        bool RequiresInit();
    }

    public interface IServerCommunicationObjectSkeleton : IServerCommunicationObjectImpl, __IServerCommunicationObjectAPEvents {
        void setServerCommunicationObjectObject(__IServerCommunicationObjectAPImpl impl);
    }

    public interface IServerCommunicationObjectUserFactory {
        IServerCommunicationObjectImpl CreateServerCommunicationObject ();
    }
}

/*
 * Declares the send-server-message response contracts. Impl exposes only an entity id and an init
 * check, the Skeleton adds an event interface and an implementation setter, and the factory
 * creates Impl instances.
 */
using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface ISendServerMessageResponseImpl
    {
        ulong APlayEntityId { get; }
        bool RequiresInit();
    }

    public interface ISendServerMessageResponseSkeleton : ISendServerMessageResponseImpl, __ISendServerMessageResponseAPEvents {
        void setSendServerMessageResponseObject(__ISendServerMessageResponseAPImpl impl);
    }

    public interface ISendServerMessageResponseUserFactory {
        ISendServerMessageResponseImpl CreateSendServerMessageResponse ();
    }
}

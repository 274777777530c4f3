/*
 * Declares the meta-gameplay communication object contracts. Impl carries the outgoing calls, the
 * Skeleton adds two event interfaces and a setter for the lower-level implementation object, and
 * the user factory creates Impl instances.
 */
using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IMetaGameplayCommunicationObjectImpl
    {
        string AccountHash { get; }
        ulong APlayEntityId { get; }
        bool RequiresInit();
        void SendMessage (string serializedMessage__, ulong responseId__);
        /// <summary>
        /// PvE takes one opponent and PvP takes two. Every argument in Impl is a string except the
        /// ulong responseId__.
        /// </summary>
        void StartPvEMission (string opponent1__, string map__, string loadout__);
        void StartPvPMission (string opponent1__, string opponent2__, string map__, string loadout__);
        void PreparePvEMatch (string request__);
        void PreparePvPMatch (string opponent1__, string opponent2__, string request__);
    }

    public interface IMetaGameplayCommunicationObjectSkeleton : IMetaGameplayCommunicationObjectImpl, __IMetaGameplayCommunicationObjectAPEvents, IMetaGameplayCommunicationObjectEvents {
        void setMetaGameplayCommunicationObjectObject (__IMetaGameplayCommunicationObjectAPImpl impl);
    }

    public interface IMetaGameplayCommunicationObjectUserFactory {
        IMetaGameplayCommunicationObjectImpl CreateMetaGameplayCommunicationObject ();
    }
}

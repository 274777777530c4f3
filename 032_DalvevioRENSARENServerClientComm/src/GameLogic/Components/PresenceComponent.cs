/*
 * Holds a rich presence value, written by protobuf as field 1 and excluded from savegames;
 * Instantiate copies it unchanged into a fresh instance, so a null value stays null in the clone.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [ProtoContract]
    public class PresenceComponent : IInstantiableComponent
    {
        // ReSharper disable once InconsistentNaming
        [IgnoreInSavegame]
        [ProtoMember(1)]
        public RichPresence RichPresence;

        public object Instantiate()
        {
            return new PresenceComponent
            {
                RichPresence = RichPresence
            };
        }
    }
}

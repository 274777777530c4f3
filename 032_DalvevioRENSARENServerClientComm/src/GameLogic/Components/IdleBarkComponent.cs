/*
 * Holds a dialogue id that is saved, marked as added at runtime and written by protobuf as field
 * 1; Instantiate copies the id to the new instance.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    [ProtoContract]
    public class IdleBarkComponent : IInstantiableComponent
    {
        // ReSharper disable once InconsistentNaming
        [IncludeInSavegame]
        [ProtoMember(1)]
        public string DialogueId;

        /// <summary>
        /// The clone gets the same string; strings are immutable, so the clone cannot change the
        /// original's value.
        /// </summary>
        public object Instantiate()
        {
            return new IdleBarkComponent()
            {
                DialogueId = DialogueId
            };
        }
    }
}

/*
 * Serializable component holding the list of trigger script items.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    [ProtoContract]
    public class TriggerScriptDefinition : IComponent
    {
        [IgnoreInSavegame]
        [ProtoMember(1)]
        public TriggerScriptItemDefinition[] Items { get; set; } = new TriggerScriptItemDefinition[0];
    }
}

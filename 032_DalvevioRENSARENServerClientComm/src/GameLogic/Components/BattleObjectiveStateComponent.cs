/*
 * State machine component for a battle objective, identified in savegames by InternalName.
 * PrefabPath is fixed data that savegames leave out. Both are tagged as protobuf members 1 and 2.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [ProtoContract]
    public class BattleObjectiveStateComponent : StateComponent
    {
        [UsedImplicitly]
        public BattleObjectiveStateComponent()
        {
        }

        [SavegameComponentId][ProtoMember(1)]
        public string InternalName { get; set; }

        [IgnoreInSavegame][ProtoMember(2)]
        public string PrefabPath { get; set; }


        public override object Instantiate()
        {
            // States becomes a new list and Transitions a new array, so each copy can add or
            // remove entries without touching the template. The elements themselves are the same
            // objects.
            return new BattleObjectiveStateComponent
            {
                States = States != null ? States.ToList() : null, //Instantiate states
                Transitions = Transitions != null ? Transitions.ToArray() : null,
                InitialStateId = InitialStateId,
                InternalName = InternalName,
                PrefabPath = PrefabPath

            };
        }
    }
}

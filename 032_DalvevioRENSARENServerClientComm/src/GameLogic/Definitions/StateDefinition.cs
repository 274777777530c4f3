/*
 * Base serializable state definition with an id, name, status value modifiers, icon path and
 * instantiable components; entry and exit activities stay local and are not serialized. Subtypes
 * are registered through ProtoInclude so protobuf-net can round-trip the concrete type.
 */
using RENSAREN.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    /// <summary>
    /// Subtype tags 101, 110, 200 and 201 share a numbering space with this class's own members 1
    /// to 5, so new tags must avoid both sets.
    /// </summary>
    [ProtoContract, ProtoInclude(101, typeof(RangedStateDefinition)), ProtoInclude(110, typeof(TriggerScriptStateDefinition)), ProtoInclude(200, typeof(DescriptiveStateDefinition)), ProtoInclude(201, typeof(BattleObjectiveStateDefinition))]
    public class StateDefinition : IStateDefinition
    {
        [UsedImplicitly]
        public StateDefinition()
        {

        }

        /// <summary>
        /// Both activity arrays are ProtoIgnore, so after deserialization they are null on the
        /// receiving side.
        /// </summary>
        [ProtoIgnore]
        public Activity[] OnStateEnter { get; set; }
        [ProtoIgnore]
        public Activity[] OnStateExit { get; set; }

        [ProtoMember(2)]
        public int Id { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public StatusValueModifier[] Modifiers { get; set; }

        [ProtoMember(5)]
        public string IconPath { get; set; }

        /// <summary>
        /// Serialized as field 1 and initialised empty, so a new definition starts with no
        /// components instead of null.
        /// </summary>
        [ProtoMember(1)]
        public ExtendedList<IInstantiableComponent> Components { get; set; } = new ExtendedList<IInstantiableComponent>();

        public override string ToString()
        {
            return string.Format("{0}(id: {1}, name: \"{2}\")", "StateDefinition", GameLogicIDs.GetShortPropertyName(Id), Name);
        }
    }
}

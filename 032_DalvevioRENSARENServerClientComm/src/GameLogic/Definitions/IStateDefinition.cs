/*
 * Contract for a state definition that protobuf can serialize: id, name, icon, status value
 * modifiers, extra components, and the activities run on entering and on leaving the state.
 */
using ProtoBuf;

using RENSAREN.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    /// <summary>
    /// ProtoInclude with tag 100 lets protobuf-net write and read StateDefinition through this
    /// interface, so the tag must stay the same for stored data to keep loading.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(StateDefinition))]
    public interface IStateDefinition
    {
        int Id { get; }
        string Name { get; }

        string IconPath { get; }

        StatusValueModifier[] Modifiers { get; }

        ExtendedList<IInstantiableComponent> Components { get; }

        Activity[] OnStateEnter { get; set; }
        Activity[] OnStateExit { get; }
    }
}

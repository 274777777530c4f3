/*
 * Holds a name that is excluded from savegames and tagged as protobuf member 1; Instantiate copies
 * the name into a fresh instance.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class MultiLootContainerNameComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        [ProtoMember(1)]
        public string Name;

        public object Instantiate()
        {
            return new MultiLootContainerNameComponent
            {
                Name = Name
            };
        }
    }
}

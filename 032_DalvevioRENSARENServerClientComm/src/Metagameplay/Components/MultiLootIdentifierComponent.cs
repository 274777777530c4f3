/*
 * Tags an entity with a two-component integer Position that is saved with the game and carried
 * over to copies made by Instantiate. It has no other state, so Position alone tells instances
 * apart.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    public class MultiLootIdentifierComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        public SerializableIntVector2 Position { get; set; }

        [UsedImplicitly]
        public MultiLootIdentifierComponent()
        {
        }

        public object Instantiate()
        {
            return new MultiLootIdentifierComponent
            {
                Position = Position
            };
        }
    }
}

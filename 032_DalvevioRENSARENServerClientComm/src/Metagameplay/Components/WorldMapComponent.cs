/*
 * Stores a LevelName for the world map entity; the savegame skips it, and Instantiate copies it.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    public class WorldMapComponent : IInstantiableComponent
    {
        [IgnoreInSavegame] public string LevelName;

        [UsedImplicitly]
        public WorldMapComponent()
        {
        }

        public object Instantiate()
        {
            return new WorldMapComponent
            {
                LevelName = LevelName
            };
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// On the environment entity: the unique ids of the level's world objects that have been
    /// spawned, so that none is spawned twice.
    /// </summary>
    public class SpawnedWorldObjectsComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        public List<string> SpawnedUniqueIds { get; set; } = new List<string>();

        [UsedImplicitly]
        public SpawnedWorldObjectsComponent() {}

        public object Instantiate()
        {
            return new SpawnedWorldObjectsComponent
            {
                SpawnedUniqueIds = SpawnedUniqueIds.ToList()
            };
        }
    }
}

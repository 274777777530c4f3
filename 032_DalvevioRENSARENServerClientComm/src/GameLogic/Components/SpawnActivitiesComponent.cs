using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Activities that run, in the listed order, when the owner is spawned into the level.
    /// </summary>
    public class SpawnActivitiesComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public List<Activity> Activities { get; set; } = new List<Activity>();

        [UsedImplicitly]
        public SpawnActivitiesComponent() {}

        public object Instantiate()
        {
            return new SpawnActivitiesComponent
            {
                Activities = Activities.ToList()
            };
        }
    }
}

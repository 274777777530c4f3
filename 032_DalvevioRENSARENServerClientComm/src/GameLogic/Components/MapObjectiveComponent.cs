using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Marks a map that has an objective besides beating the enemies; the battle is only
    /// pacified once the objective is completed. The flag is kept in savegames.
    /// </summary>
    public class MapObjectiveComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        public bool ObjectiveCompleted { get; set; }

        public object Instantiate()
        {
            return new MapObjectiveComponent
            {
                ObjectiveCompleted = ObjectiveCompleted
            };
        }
    }
}

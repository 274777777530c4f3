using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The resource path of the prefab that flies along a trajectory (a thrown item, a
    /// projectile). The timeline context passes it to the visual effect, which loads it.
    /// </summary>
    public class TrajectoryPrefabComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public string PrefabPath { get; set; }

        public object Instantiate()
        {
            return new TrajectoryPrefabComponent
            {
                PrefabPath = PrefabPath
            };
        }
    }
}

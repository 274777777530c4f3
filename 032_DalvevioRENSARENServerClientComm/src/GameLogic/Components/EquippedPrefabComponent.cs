using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The prefab an item shows when it is equipped: a weapon's model, or gear worn on the body when
    /// IsVisualGear is set. Comes from definitions and is copied as it is.
    /// </summary>
    public class EquippedPrefabComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public string PrefabPath { get; set; }

        [IgnoreInSavegame]
        public bool IsVisualGear { get; set; }

        public object Instantiate()
        {
            return new EquippedPrefabComponent { PrefabPath = PrefabPath, IsVisualGear = IsVisualGear };
        }
    }
}

/*
 * Carries a damage type, Blunt by default, which Instantiate copies; it is excluded from
 * savegames, so a loaded game does not restore it from the save.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class HazardComponent : IInstantiableComponent
    {
        public object Instantiate()
        {
            return new HazardComponent()
            {
                DamageType = DamageType
            };
        }

        [IgnoreInSavegame]
        public DamageType DamageType { get; set; } = DamageType.Blunt;
    }
}

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Visually unequips a weapon.
    /// </summary>
    public class VisuallyUnEquipWeaponCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisuallyUnEquipWeaponCalculationResult"/> class.
        /// </summary>
        public VisuallyUnEquipWeaponCalculationResult(Entity target) : base(target)
        {
        }

        /// <summary>
        /// Applies the logic state changes.
        /// </summary>
        /// <param name="entitySystem">The entity system.</param>
        /// <param name="gameworldInstance">The gameworld instance.</param>
        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The unequip is published while the logic state is applied. The selected item
            // component is left untouched here, unlike in DeselectWeaponCalculationResult.
            gameworldInstance.VisualizationItemFactory.PublishVisuallyUnEquipWeaponVisualization(Target);
            // Publishing never breaks the flow.
            return LogicStateResult.Continue;
        }
    }
}

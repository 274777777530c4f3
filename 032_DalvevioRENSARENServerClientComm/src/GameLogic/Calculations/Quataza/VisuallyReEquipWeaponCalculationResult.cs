using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Visually re-equips a weapon calculation.
    /// </summary>
    public class VisuallyReEquipWeaponCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisuallyReEquipWeaponCalculationResult"/> class.
        /// </summary>
        public VisuallyReEquipWeaponCalculationResult(Entity target) : base(target)
        {
        }

        /// <summary>
        /// Applies the logic state changes.
        /// </summary>
        /// <param name="entitySystem">The entity system.</param>
        /// <param name="gameworldInstance">The gameworld instance.</param>
        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The re-equip is published while the logic state is applied, not through a
            // visualization item. This result therefore adds nothing to the visualization queue.
            gameworldInstance.VisualizationItemFactory.PublishVisuallyReEquipWeaponVisualization(Target);
            // Publishing never stops the flow, so later results in the same chain still run.
            return LogicStateResult.Continue;
        }
    }
}

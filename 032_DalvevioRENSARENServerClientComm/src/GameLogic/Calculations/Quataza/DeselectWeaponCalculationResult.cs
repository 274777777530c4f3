using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Deselect weapon calculation result.
    /// </summary>
    public class DeselectWeaponCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeselectWeaponCalculationResult"/> class.
        /// </summary>
        public DeselectWeaponCalculationResult(Entity target)
            : base(target)
        {
        }

        /// <summary>
        /// Applies the single state change.
        /// </summary>
        /// <param name="entitySystem">The entity system.</param>
        /// <param name="gameworldInstance">The gameworld instance.</param>
        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The unequip visualization is published before the selection is cleared. It is
            // published even when the target has no selected item component.
            var visualizationFactory = gameworldInstance.VisualizationItemFactory;
            visualizationFactory.PublishVisuallyUnEquipWeaponVisualization(Target);

            // Deselect weapon logic state.
            var currentlySelectedItemComponent = Target.GetComponent<CurrentSelectedItemComponent>();
            // An entity without a selected item component still gets the visualization. Only the
            // logic state step is skipped.
            if (currentlySelectedItemComponent != null)
            {
                // Clearing the entity reference removes the selection.
                // SelectWeaponCalculationResult reads this same reference later.
                currentlySelectedItemComponent.Entity = null;
            }

            // Deselection always continues the flow, including when there was nothing to clear.
            return ControlFlowResult.Continue;
        }
    }
}

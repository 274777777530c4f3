/*
 * Context provider that adds the weapon definition component of the item currently selected by the
 * source entity; it reads nothing from the calculation parameters.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext
{
    public class WeaponDefinitionTimelineContext : ITimelineContextProvider
    {
        public void Provide(ITimelineCalculationContext context, Entity source, Entity target, Entity executingEntity, IGameworldInstance instance, TrajectoryResult trajectoryResult)
        {
            // Expects a non-null source carrying a CurrentSelectedItemComponent, as both are used
            // without a null check.
            var selectedItemComponent = source.GetComponent<CurrentSelectedItemComponent>();

            // With no selected item entity, nothing is added and Get for weapon definitions
            // returns default.
            if (selectedItemComponent.Entity == null)
                return;

            // Whatever GetComponent returns is added unchecked; a null entry would not be found by
            // Get, since OfType skips nulls.
            var weaponDefinition = selectedItemComponent.Entity.GetComponent<WeaponDefinitionComponent>();
            context.Add(weaponDefinition);
        }

        public void FromCalculationParameters(ITimelineCalculationContext context, ICalculationParameters calculationParameters)
        {
        }
    }
}

/*
 * Storyboard item that recomputes whether an entity shows overwatch mode and pushes the result to
 * its character visual state. The flag is read from the entity's components when the item runs,
 * not when it is created.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class VisualOverwatchModeUpdateVisualizationItem : AVisualizationItem
    {
        private Entity mEntity;

        public VisualOverwatchModeUpdateVisualizationItem(Entity entity)
        {
            mEntity = entity;
        }

        public override void Execute()
        {
            Mission.State.CharacterVisualStateComponent visualState;
            if (mEntity.TryGetComponent<Mission.State.CharacterVisualStateComponent>(out visualState))
            {
                // True only if some overwatch component is armed and not permanent. With no
                // overwatch components, Any returns false.
                var activeOverwatch = mEntity.GetComponents<OverwatchComponent>().Any(p => p.Permanent == false && p.Armed);
                visualState.UpdateIsInOverwatchMode(activeOverwatch);
            }
        }
    }
}

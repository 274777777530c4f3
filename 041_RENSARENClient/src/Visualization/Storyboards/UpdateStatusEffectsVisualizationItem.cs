/*
 * Storyboard item that, when executed, passes a stored list of status effect components to the
 * entity's visual state component. The list is kept as the same object given to the constructor.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class UpdateStatusEffectsVisualizationItem : AVisualizationItem
    {
        private readonly Entity mEntity;
        private readonly List<StatusEffectComponent> mStatusEffects;

        public UpdateStatusEffectsVisualizationItem(Entity entity, List<StatusEffectComponent> statusEffects)
        {
            mEntity = entity;
            mStatusEffects = statusEffects;
        }

        public override void Execute()
        {
            Mission.State.AVisualStateComponent visualState;
            // Entities without this visual state component are skipped silently.
            if (mEntity.TryGetComponent<Mission.State.AVisualStateComponent>(out visualState))
                visualState.UpdateStatusEffects(mStatusEffects);
        }
    }
}

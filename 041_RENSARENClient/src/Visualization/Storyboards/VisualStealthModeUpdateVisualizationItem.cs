/*
 * Storyboard item that sets an entity's visual stealth flag to a value fixed at construction. It
 * does nothing for entities without a character visual state. ToString names the item, the entity
 * and the flag.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class VisualStealthModeUpdateVisualizationItem : AVisualizationItem
    {
        private readonly Entity mEntity;
        private readonly bool mIsInStealthMode;

        public VisualStealthModeUpdateVisualizationItem(Entity entity, bool isInStealthMode)
        {
            mEntity = entity;
            mIsInStealthMode = isInStealthMode;
        }

        public override void Execute()
        {
            Mission.State.CharacterVisualStateComponent visualState;
            // Unlike the overwatch item, nothing is recomputed from components; the constructor's
            // value is applied as given.
            if (mEntity.TryGetComponent<Mission.State.CharacterVisualStateComponent>(out visualState))
                visualState.UpdateIsInStealthMode(mIsInStealthMode);
        }

        public override string ToString()
        {
            return String.Format("{0}(entity: {1}, isInStealthMode: {2})", "VisualStealthModeUpdateVisualizationItem", mEntity, mIsInStealthMode);
        }
    }
}

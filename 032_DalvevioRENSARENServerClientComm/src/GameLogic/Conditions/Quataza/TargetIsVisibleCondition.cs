/*
 * Source condition that passes unless the visualization item factory reports the activity's Source
 * entity as invisible.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class TargetIsVisibleCondition : ASourceCondition
    {
        //----------------------------------------------------------------------------
        public TargetIsVisibleCondition()
        {
        }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            Entity target = activityParameters.Source;

            // The result is the negation of IsVisualEntityInvisible for the entity read from
            // Source.
            return activityParameters.GameworldInstance.VisualizationItemFactory.IsVisualEntityInvisible(target) == false;
        }
    }
}

/*
 * Scores 1 when the target has a current-selected-item component holding an entity. It scores 0
 * when there is no target, no such component or no item in it, and the item itself is not
 * inspected.
 */
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
	public class TargetHasEquippedWeapon : AnActivityAssessment
	{

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
		{
            if (target == null)
            {
                return 0;
            }

		    var currentItem = target.GetComponent<CurrentSelectedItemComponent>();
		    if (currentItem == null || currentItem.Entity == null)
		    {
		        return 0f;
		    }

            return 1;
        }
    }
}

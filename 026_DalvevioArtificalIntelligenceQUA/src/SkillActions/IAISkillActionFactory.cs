using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions
{
	/// <summary>
	/// Factory to create new skill actions
	/// </summary>
	public interface IAISkillActionFactory
	{
		/// <summary>
		/// Create an end turn AI skill action
		/// </summary>
		/// <param name="active">Should we try to end the round, espesially if we have actions left</param>
		IAISkillAction CreateEndTurnSkillAction(Entity entity, bool active = false);

        /// <summary>
        /// Creates a skill action used by the AI
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="skillId"></param>
        /// <param name="activityContext"></param>
        /// <param name="targetPosition"></param>
        /// <param name="targetEntity"></param>
        IAISkillAction CreateAISkillAction(Entity entity, int skillId, ITriggerActivityContext activityContext, IntVector2D targetPosition, Entity targetEntity);
	}
}

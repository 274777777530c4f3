/*
 * Provides the general concrete skill action. Every argument, including the skill ID, trigger
 * context and target entity, goes unchanged to ASingleSkillAction, which performs the execution
 * and dry runs. The factory creates it for ordinary skills and for the meta move and meta skill
 * actions.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions
{
    public class AISkillAction : ASingleSkillAction
    {
        public AISkillAction(Entity entity, int skillId, ITriggerActivityContext activityContext,
            IntVector2D gridPosition, IGameworldCommunicationTarget communicationAdapter, Entity targetEntity,
            IActivitySystemDryRunner activitySystemDryRunner, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication.SeedPackage seedPackage) : base(entity,
            skillId, activityContext, gridPosition, communicationAdapter, targetEntity, activitySystemDryRunner, seedPackage)
        {
        }
    }
}

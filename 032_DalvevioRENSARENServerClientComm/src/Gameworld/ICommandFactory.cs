/*
 * Creates the command that activates a position-targeted active skill for an agent.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface ICommandFactory
    {
        /// <summary>
        /// The target position arrives as separate X and Y integers, alongside the skill id,
        /// activity context, agent id, target and executing entities, target area id and a seed
        /// package.
        /// </summary>
        ICommand CreateActivatePositionTargetedActiveSkillCommand(
            int skillId,
            ITriggerActivityContext activityContext,
            int agentId,
            int targetPositionX,
            int targetPositionY,
            Entity targetEntity,
            Entity executingEntity,
            int targetAreaId,
            SeedPackage seedPackage);
    }
}

/*
 * Debug console command that fires an active skill from one agent at another. Parse fills the
 * three ids from the console arguments. Execute later reads them, looks up the target agent's grid
 * position in the mission's entity system, and seeds a fresh XORShift generator from the current
 * time provider. It hands all of this to the mission's gameworld communication target.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Time;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class ActiveSkillCommand : ACampaignCommand
    {

        public int AgentId { get; set; }

        public int TargetAgentId { get; set; }

        public int SkillId { get; set; }

        protected override void Execute(Contexts.CampaignCommandContext unityClientCommandContext)
        {
            var mission = unityClientCommandContext.Mission;
            EntitySystem entitySystem = mission.GameworldInstance.MetaSystemsContext.EntitySystem;
            // The target entity is looked up twice: once here for its position component, and
            // again below to pass the entity itself. Both lookups use the TargetAgentId set by
            // Parse.
            IntVector2D targetAgentPosition = entitySystem[TargetAgentId].GetComponent<IPositionComponent>().GridPosition;
            // The seeds come from the current time, so repeated runs of the same command can use
            // different random values.
            var seeds = XORShiftRandomNumberGenerator.CreateFromTimeProvider(ATimeProvider.Current).CurrentSeeds;
            mission.GameworldCommunicationTarget.ActivateActiveSkill(SkillId,
                NullTriggerActivityContext.Instance,
                AgentId,
                targetAgentPosition.X, targetAgentPosition.Y, entitySystem[TargetAgentId],
                null, 0,
                seeds,
                0
                );
        }

        public override string GetUsage()
        {
            return "Usage: ActiveSkill [skillID] [agentID] [targetAgentId]" + Environment.NewLine +
                   "sample usage: ActiveSkill 0 0 1"
                ;
        }

        public override bool Parse(string[] arguments)
        {
            // Exactly three integer arguments are accepted, in the order skill, agent, target. For
            // example, "ActiveSkill 0 0 1" gives SkillId 0, AgentId 0 and TargetAgentId 1.
            if (arguments.Length != 3) return false;
            int agentId, targetAgentId, skillId;
            if (!int.TryParse(arguments[0], out skillId)) return false;
            if (!int.TryParse(arguments[1], out agentId)) return false;
            if (!int.TryParse(arguments[2], out targetAgentId)) return false;
            // The properties are assigned only after all three arguments parse, so rejected input
            // leaves earlier values untouched.
            AgentId = agentId;
            TargetAgentId = targetAgentId;
            SkillId = skillId;
            return true;
        }
    }
}

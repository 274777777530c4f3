/*
 * Executes an agent's skill aimed at another agent. It seeds the random number generator from the
 * command's seed package and runs the skill id as an activity from the acting agent to the target.
 * It then hands the resulting event to the presentation system, refreshes live-state components
 * and death triggers, and resets the acting player's forced end-turn count.
 */
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
    public class ActivateAgentTargetedActiveSkillCommand : AnAgentCommand
    {
        private readonly int mSkillId;
        private readonly int mTargetId;
        private readonly IGameworldInstance mGameworld;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;
        private readonly SeedPackage mSeedPackage;
        private readonly IAgentHealthObserver mAgentHealthObserver;
        private readonly IForcedEndTurnMissionEndController mForcedEndTurnMissionEndController;

        public ActivateAgentTargetedActiveSkillCommand(int skillId, int agentId, int targetId, IGameworldInstance gameworld, IRandomNumberGenerator randomNumberGenerator, SeedPackage seedPackage, IAgentHealthObserver agentHealthObserver, IForcedEndTurnMissionEndController forcedEndTurnMissionEndController)
            : base(agentId)
        {
            mForcedEndTurnMissionEndController = forcedEndTurnMissionEndController;
            mSkillId = skillId;
            mTargetId = targetId;
            mGameworld = gameworld;
            mRandomNumberGenerator = randomNumberGenerator;
            mSeedPackage = seedPackage;
            mAgentHealthObserver = agentHealthObserver;
        }

        protected override void ExecuteCommand(Agent agent)
        {
            // Seeding comes first, so any random rolls made during the activity come from this
            // package's seed.
            mRandomNumberGenerator.UpdateSeed(mSeedPackage);
            // The target id indexes the entity system directly, the same int id the agent
            // factories assign.
            Agent targetAgent = mGameworld.EntitySystem[mTargetId];
            Interfaces.Gameworld.Skills.ActivateSkillVisualizationEvent visualizationEvent = mGameworld.ActivitySystem.RunActivity((ulong) mSkillId, agent, targetAgent);
            mGameworld.GameworldPresentationSystem.VisualizeActivityFeedback(visualizationEvent);
            // Live states are refreshed after the activity has run and before death triggers are
            // updated.
            mAgentHealthObserver.UpdateLiveStateComponents();
            mAgentHealthObserver.UpdateDeathTriggers();
            mForcedEndTurnMissionEndController.ResetForcedEndTurnCount(agent.PlayerID);
        }
    }
}

/*
 * Runs an active skill aimed at a grid tile for one agent, then brings the rest of the gameworld
 * up to date. The activity system runs the skill and returns a visualization event, which goes to
 * the presentation system. The health observer then refreshes live state and death triggers.
 * Finally, the forced end-turn count for the agent's player is reset.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
	public class ActivateAreaActiveSkillCommand : AnAgentCommand
	{
		private readonly int mSkillId;
		private readonly IntVector2D mTargetTile;
		private readonly IGameworldInstance mGameworld;
		private readonly IRandomNumberGenerator mRandomNumberGenerator;
		private readonly SeedPackage mSeedPackage;
		private readonly IAgentHealthObserver mAgentHealthObserver;

		private IForcedEndTurnMissionEndController mForcedEndTurnMissionEndController;

		public ActivateAreaActiveSkillCommand(int skillId, int activeAgentId, IntVector2D targetTile,
			IGameworldInstance gameworld, IRandomNumberGenerator randomNumberGenerator, SeedPackage seedPackage,
			IAgentHealthObserver agentHealthObserver, IForcedEndTurnMissionEndController forcedEndTurnMissionEndController)
			: base(activeAgentId)
		{
			mForcedEndTurnMissionEndController = forcedEndTurnMissionEndController;
			mSkillId = skillId;
			mTargetTile = targetTile;
			mGameworld = gameworld;
			mRandomNumberGenerator = randomNumberGenerator;
			mSeedPackage = seedPackage;
			mAgentHealthObserver = agentHealthObserver;
		}

		protected override void ExecuteCommand(Agent agent)
		{
			// Seeding comes first so the activity's random rolls follow the seed package this
			// command carries rather than the generator's earlier state.
			mRandomNumberGenerator.UpdateSeed(mSeedPackage);
			ActivateSkillVisualizationEvent visualizationEvent = mGameworld.ActivitySystem.RunActivity((ulong)mSkillId, agent, mTargetTile);
			mGameworld.GameworldPresentationSystem.VisualizeActivityFeedback(visualizationEvent);
			// Runs after the activity so both updates see its effects; live state is refreshed
			// first, then death triggers.
			mAgentHealthObserver.UpdateLiveStateComponents();
			mAgentHealthObserver.UpdateDeathTriggers();
			mForcedEndTurnMissionEndController.ResetForcedEndTurnCount(agent.PlayerID);
		}
	}
}

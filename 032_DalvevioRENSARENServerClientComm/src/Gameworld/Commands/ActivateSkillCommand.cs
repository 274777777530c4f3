/*
 * Runs one skill activation for the agent's entity. Execution reseeds the random generator from
 * the command's seed package and looks up the activity and skill definition for the skill id when
 * the static data holds them. It then publishes a visualization that waits for movement to end and
 * may frame the camera, and runs the activity between a will-execute and a was-executed event.
 * Reachable ranges are invalidated last, after both using scopes have closed.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands;
using  Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.Core.Compatibility.Guid;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands
{
    /// <summary>
	/// Command for interactions between units, like attacking, healing, given multiple targets types.
	/// </summary>
    public class ActivateSkillCommand : AnAgentCommand
    {
        private readonly int mSkillId;

        private readonly IntVector2D mTargetPosition;

		/// <summary>
		/// Passed unchanged to RunActivity, along with the executing entity and the area id.
		/// </summary>
		private readonly Entity mTargetEntity;

		private readonly Entity mExecutingEntity;

		private readonly int mTargetAreaId;

		private readonly IGameworldInstance mGameworld;
		private readonly ITriggerActivityContext mTriggerActivityContext;

		private readonly IRandomNumberGenerator mRandomNumberGenerator;

		/// <summary>
		/// Applied to the generator at the start of every execution, before any random number is
		/// drawn.
		/// </summary>
		private readonly SeedPackage mSeedPackage;

		public override string CommandTraceInfo
		{
			get { return $"Agent {AgentID} - Run {GameLogicIDs.GetPropertyName(mSkillId)} at position {mTargetPosition}"; }
		}

		public ActivateSkillCommand(
			int skillId,
			ITriggerActivityContext triggerActivityContext,
			int agentId,
			IntVector2D targetPosition,
			Entity targetEntity,
			Entity executingEntity,
			int targetAreaId,
			IGameworldInstance gameworld,
			IRandomNumberGenerator randomNumberGenerator,
			SeedPackage seedPackage) : base(agentId)
        {
			mTargetEntity = targetEntity;
			mExecutingEntity = executingEntity;
			mTargetAreaId = targetAreaId;
            mSkillId = skillId;
            mGameworld = gameworld;
            mTriggerActivityContext = triggerActivityContext;
            mTargetPosition = targetPosition;
	        mRandomNumberGenerator = randomNumberGenerator;
	        mSeedPackage = seedPackage;
        }

		/// <summary>
		/// entity is the context entity that AnAgentCommand.Execute has already matched to AgentID.
		/// It becomes the Source of both events and the acting entity for RunActivity, while
		/// mExecutingEntity is passed separately.
		/// </summary>
		protected override void ExecuteCommand(Entity entity)
        {
			mRandomNumberGenerator.UpdateSeeds(mSeedPackage);

			// Both stay null when the matching static data is absent. The events then carry nulls,
			// and the camera item is left out.
			Activity activity = null;
			SkillDefinition skillDefinition = null;
			if (mGameworld.StaticData.Globals != null)
			{
				activity = mGameworld.StaticData.Globals.Activities[(ulong)mSkillId];
			}

			if (mGameworld.StaticData.GameData != null)
			{
				mGameworld.StaticData.GameData.Skills.TryGet(mSkillId, out skillDefinition);
			}

			using (new VisualizationUnitPublisher(mGameworld))
			{
				// The wait-for-movement item is queued first. The camera item follows only for a
				// known activity whose flags do not ask for custom camera behaviour.
				var currentVisualizationEvent = new VisualizationQueue()
					.Then(mGameworld.VisualizationItemFactory.CreateWaitForMovementEndVisualizationItem())
					.ThenIf(activity != null && !activity.VisualizationFlags.UseCustomCameraBehaviour,
						mGameworld.VisualizationItemFactory.CreateCameraSkillExecution(activity, entity, mTargetEntity,
							mTargetPosition));

				// Each published skill visualization gets a fresh GUID.
				mGameworld.VisualizationPublisher.Publish(new VisualizationSkillEventArgs(
					AGuidProvider.Current.NewGuid(),
					currentVisualizationEvent));

				using (EventPublisher eventPublisher = new EventPublisher(mGameworld.MetaSystemsContext.EventSystem))
				{
					eventPublisher.PublishEvent(new SkillWillExecuteEvent()
					{
						Activity = activity,
						Source = entity,
						Skill = skillDefinition
					});
					// Will-execute listeners run before the activity changes anything; only the
					// was-executed event carries its result.
					var skillResult = mGameworld.ActivitySystem.RunActivity(mSkillId, mTriggerActivityContext, entity, mTargetPosition,
						mTargetEntity, mExecutingEntity, mTargetAreaId);
					eventPublisher.PublishEvent(new SkillWasExecutedEvent()
					{
						Result = skillResult,
						Activity = activity,
						Source = entity,
						Skill = skillDefinition
					});
				}
			}

			mGameworld.ReachableRangesCalculator.InvalidateCache(); // The union of entities could have been changed by movement, damage, death, or throws. We need to invalidate the cache.
        }

	}
}

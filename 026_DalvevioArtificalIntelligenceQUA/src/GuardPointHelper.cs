/*
 * Tracks which guard point an AI agent is assigned to and wraps it in a GuardPoint that runs its
 * activities. The assignment and the activity progress live in the agent's guard-point data
 * component. A new helper therefore restores a previously stored assignment on construction, and
 * SetGuardPoint replaces the assignment and resets the stored progress.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using JetBrains.Annotations;
using System.Linq;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
	public class GuardPointHelper
	{
		[NotNull]
		private readonly AIAgentContext mAIAgentContext;
		[NotNull]
		private readonly IRandomNumberGenerator mRandomNumberGenerator;

		private GuardPoint mGuardPoint;
		private RuntimeGuardPoint mRuntimeGuardPoint;

		[CanBeNull]
		public GuardPoint CurrentGuardPoint => mGuardPoint;

		/// <summary>
		/// Reads and writes its execution count, activity index and group indices through the
		/// agent's guard-point data component, so progress outlives this wrapper object.
		/// </summary>
		public class GuardPoint : AGuardAndPatrolPoint<RuntimeGuardPoint>
		{
			protected override int mActivityExecutionCount
			{
				get => mAIAgentContext.AIAgentGuardPointDataComponent.CurrentGuardPointExectionCount;
				set => mAIAgentContext.AIAgentGuardPointDataComponent.CurrentGuardPointExectionCount = value;
			}
			protected override int mActivityIndexListIndex
			{
				get => mAIAgentContext.AIAgentGuardPointDataComponent.CurrentGuardPointActivityIndexListIndex;
				set => mAIAgentContext.AIAgentGuardPointDataComponent.CurrentGuardPointActivityIndexListIndex = value;
			}

			protected override System.Collections.Generic.List<int> ActivityGroupIndices => mAIAgentContext.AIAgentGuardPointDataComponent.CurrentGuardPointActivityGroupIndices;

			public GuardPoint([NotNull] RuntimeGuardPoint runtimeGuardPoint, [NotNull] AIAgentContext aiAgentContext,
			                  [NotNull] IRandomNumberGenerator randomNumberGenerator)
				: base(runtimeGuardPoint, aiAgentContext, randomNumberGenerator)
			{ }

			protected override void OnActivitiesExectued()
			{
			}
		}

		public GuardPointHelper([NotNull] AIAgentContext aiAgentContext, [NotNull] IRandomNumberGenerator randomNumberGenerator)
		{
			mRandomNumberGenerator = randomNumberGenerator;
			mAIAgentContext = aiAgentContext;

			CheckForPreExistingGuardPoint();
		}

		private void CheckForPreExistingGuardPoint()
		{
			var guardPointID = mAIAgentContext.AIAgentGuardPointDataComponent.CurrentGuardPointID;
			if(!string.IsNullOrEmpty(guardPointID))
			{
				// Searches the runtime guard points of every area-of-interest trigger for the
				// stored ID and takes the first match.
				var guardTrigger = mAIAgentContext.GameworldInstance.AreaOfInterestController.RuntimeAreaOfInterestTriggers.SelectMany(a => a.RuntimeGuardPoints).FirstOrDefault(a => a.ID == guardPointID);
				if(guardTrigger != null)
				{
					mRuntimeGuardPoint = guardTrigger;
					mGuardPoint = new GuardPoint(mRuntimeGuardPoint, mAIAgentContext, mRandomNumberGenerator);
				}
				else
				{
					// The stored ID no longer matches any guard point, so the stale values are
					// cleared and the agent starts unassigned.
					mAIAgentContext.AIAgentGuardPointDataComponent.ClearGuardPointValues();
				}
			}
		}

		public void SetGuardPoint([CanBeNull] RuntimeGuardPoint guardPoint)
		{
			if(mRuntimeGuardPoint != null)
			{
				// Releases the previous point's association with this AI entity before switching.
				mRuntimeGuardPoint.AssociatedAIEntity = null;
			}

			mRuntimeGuardPoint = guardPoint;
			mGuardPoint = null;

			// Stored progress is cleared before the new ID is written, so a newly set point, even
			// the same one again, starts without the previous stored values.
			mAIAgentContext.AIAgentGuardPointDataComponent.ClearGuardPointValues();

			if(mRuntimeGuardPoint != null)
			{
				mAIAgentContext.AIAgentGuardPointDataComponent.CurrentGuardPointID = mRuntimeGuardPoint.ID;
				// When guardPoint is null, mGuardPoint stays null, so CurrentGuardPoint returns null.
				mGuardPoint = new GuardPoint(mRuntimeGuardPoint, mAIAgentContext, mRandomNumberGenerator);
			}
		}
	}
}

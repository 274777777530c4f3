/*
 * Runs skill activities for agents and turns their outcome into visualization events. Each public
 * RunActivity builds the activity parameters for one targeting mode, runs them through the private
 * RunActivity, and returns the first queued event with the effect feedback attached. The private
 * RunActivity gives each run its own workspace and calculation cache and looks the activity up in
 * the activity container by id. It enqueues one event per run and then follows the chain
 * workspace's list of subsequent activities through RunSubsequentActivity, so a chain of
 * activities runs in list order within one call.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Gameworld.Utilities;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Gameworld
{
	public class ActivitySystem : IActivitySystem
	{
		private readonly IFeedbackFactory mFeedbackFactory;
		/// <summary>
		/// Indexed by activity id to find the activity whose Run is executed.
		/// </summary>
		private readonly IEnyActivityContainer mActivityContainer;
		private readonly IEntitySystem mEntitySystem;
		private readonly IGameworldInstance mGameworldInstance;
        private readonly IPlayerInfoCollection mPlayerInfos;

		public ActivitySystem(IFeedbackFactory feedbackFactory, IEnyActivityContainer activityContainer, IEntitySystem entitySystem, IGameworldInstance gameworldInstance, IPlayerInfoCollection playerInfos)
		{
			mFeedbackFactory = feedbackFactory;
			mActivityContainer = activityContainer;
			mEntitySystem = entitySystem;
			mGameworldInstance = gameworldInstance;
		    mPlayerInfos = playerInfos;
		}

		/// <summary>
		/// Position-targeted variant. The source agent is also set as the target, and the target
		/// core is the source's enemy core. WithAoEActivity makes the run enqueue an event anchored
		/// at the target position rather than at a target agent.
		/// </summary>
		public ActivateSkillVisualizationEvent RunActivity(ulong activityId, Agent sourceAgent, IntVector2D targetPosition)
		{
			var resultQueue = new Queue<ActivateSkillVisualizationEvent>();
			var effectFeedbackBuilder = new EffectFeedbackBuilder().WithEntitySystemSnapshot(mEntitySystem);
			var activityParameters = new ActivityParametersBuilder()
				.WithActivityChainWorkspace()
				.WithSource(mEntitySystem.GetComponent<IIdentifiableComposite>(sourceAgent))
                .WithSourceCore(mEntitySystem.GetComponent<IIdentifiableComposite>(mGameworldInstance.CoreAgentPowersController.GetCoreForAgentId(sourceAgent.Id)))
				.WithTarget(mEntitySystem.GetComponent<IIdentifiableComposite>(sourceAgent))
                .WithTargetCore(mEntitySystem.GetComponent<IIdentifiableComposite>(mGameworldInstance.CoreAgentPowersController.GetEnemyCoreForAgentId(sourceAgent.Id)))
                .WithTargetPosition(targetPosition)
				.WithGameworldInstance(mGameworldInstance)
				.WithActivityId(activityId)
				.WithAoEActivity()
				.WithEffectFeedbackBuilder(effectFeedbackBuilder)
                .WithCalculationCache(new CalculationCache())
                .WithMetaGameplay(mPlayerInfos[sourceAgent.PlayerID].MetaGameplay)
				.Build();

			RunActivity(resultQueue, activityParameters);
			// The first queued event belongs to the initial activity, because each run enqueues
			// its event before starting the next activity. With a chain A then B, the queue holds
			// [A, B] and A is returned. Its EffectFeedback is built only now, after the whole
			// chain has run.
			ActivateSkillVisualizationEvent visualizationEvent = resultQueue.Dequeue();
			visualizationEvent.EffectFeedback = effectFeedbackBuilder.Build();
			return visualizationEvent;
		}
        /// <summary>
        /// Agent-targeted variant. The target core is the target agent's own core, not the source's
        /// enemy core. The target position is the target agent's current grid position. Without
        /// WithAoEActivity, the event is built around the target agent.
        /// </summary>
        public ActivateSkillVisualizationEvent RunActivity(ulong activityId, Agent sourceAgent, Agent targetAgent)
		{
			var resultQueue = new Queue<ActivateSkillVisualizationEvent>();
			var effectFeedbackBuilder = new EffectFeedbackBuilder().WithEntitySystemSnapshot(mEntitySystem);
			var activityParameters = new ActivityParametersBuilder()
				.WithActivityChainWorkspace()
				.WithSource(mEntitySystem.GetComponent<IIdentifiableComposite>(sourceAgent))
				.WithSourceCore(mEntitySystem.GetComponent<IIdentifiableComposite>(mGameworldInstance.CoreAgentPowersController.GetCoreForAgentId(sourceAgent.Id)))
				.WithTarget(mEntitySystem.GetComponent<IIdentifiableComposite>(targetAgent))
				.WithTargetCore(mEntitySystem.GetComponent<IIdentifiableComposite>(mGameworldInstance.CoreAgentPowersController.GetCoreForAgentId(targetAgent.Id)))
				.WithTargetPosition(mEntitySystem.GetComponent<IPositionComponent>(targetAgent).GridPosition)
				.WithGameworldInstance(mGameworldInstance)
				.WithActivityId(activityId)
				.WithEffectFeedbackBuilder(effectFeedbackBuilder)
                .WithCalculationCache(new CalculationCache())
                .WithMetaGameplay(mPlayerInfos[sourceAgent.PlayerID].MetaGameplay)
				.Build();

			RunActivity(resultQueue, activityParameters);
			ActivateSkillVisualizationEvent visualizationEvent = resultQueue.Dequeue();
			visualizationEvent.EffectFeedback = effectFeedbackBuilder.Build();
			return visualizationEvent;
		}

		/// <summary>
		/// Takes the first pending subsequent activity and lets it derive its parameters from the
		/// current run's parameters before running it. The entry is removed before the recursive
		/// call, so the list shrinks with each step of the chain.
		/// </summary>
		private void RunSubsequentActivity(Queue<ActivateSkillVisualizationEvent> resultQueue, ActivityParameters parameters)
		{
			ASubsequentActivity activity = parameters.ActivityChainWorkspace.SubsequentActivities[0];
			parameters.ActivityChainWorkspace.SubsequentActivities.RemoveAt(0);
			ActivityParameters newParameters = activity.TransformActivityParameters(parameters);
			RunActivity(resultQueue, newParameters);
		}

		private void RunActivity(Queue<ActivateSkillVisualizationEvent> resultQueue, ActivityParameters newParameters)
		{
            // Source.Id holds the agent id as a ulong, because the agent factories create
            // composites keyed by the agent id. It is cast back to int to index the entity system
            // further down.
            int agentId = (int) newParameters.Source.Id;
            // Every activity in the chain gets a new composite workspace and calculation cache.
            // VerifyForActivitySystem checks the rebuilt parameters before they are used.
            var newWorkspace = new Dalvevio.Core.Compatibility.Composite();
			var parameters = new ActivityParametersBuilder(newParameters)
				.WithWorkspace(newWorkspace)
                .WithCalculationCache(new CalculationCache())
				.VerifyForActivitySystem()
				.Build();
			// Called once per activity in the chain, before that activity runs.
			parameters.EffectFeedbackBuilder.SetNextFreeTimeslotAsOffset();
			ActivityFeedback<ActivityParameters> activityFeedback = mActivityContainer[parameters.ActivityId].Run(parameters);
			// Pairs this run's feedback with the workspace created above, not with any workspace
			// carried in newParameters.
			ActivityResult activityResult = new ActivityResult(newWorkspace, activityFeedback);
			Agent sourceAgent = mEntitySystem[agentId];
            parameters.EffectFeedbackBuilder.WithAgentSourceId(sourceAgent.Id);
		    // Area runs anchor the event at the target position; other runs anchor it at the
		    // target agent, found by the cast target id. NullEffectFeedbackBuilder is passed in
		    // both cases; the returned event's effect feedback is attached later by the public
		    // RunActivity.
		    if (parameters.IsAreaOfEffectActivity)
		    {
		        resultQueue.Enqueue(mFeedbackFactory.CreateActivitySystemFeedback(sourceAgent, newParameters.TargetPosition, activityResult, NullEffectFeedbackBuilder.Instance));
		    }
		    else
		    {
		        resultQueue.Enqueue(mFeedbackFactory.CreateActivitySystemFeedback(sourceAgent, mEntitySystem[(int) newParameters.Target.Id], activityResult, NullEffectFeedbackBuilder.Instance));
		    }

			// Any subsequent activities left in the chain workspace after Run are executed next,
			// and each adds its own event to the queue.
			if (parameters.ActivityChainWorkspace.SubsequentActivities.Count > 0)
			{
				RunSubsequentActivity(resultQueue, parameters);
			}
		}

	    
	}
}

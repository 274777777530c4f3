/*
 * Simulates activities without applying them. It checks that the agents exist and have a
 * registered core, then builds ActivityParameters from entity components, the cores, and the
 * player's meta gameplay, and calls the activity's DryRun. A position-targeted overload runs as
 * area of effect with a fresh cache, and an agent-targeted overload uses the caller's cache. Both
 * overloads end in CreateDryRunnerResult, which returns the workspace and the feedback together.
 * The class also answers queries about active cores, affordable skill costs and owned shells.
 */
using System;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class ActivityDryrunner : IActivityDryrunner
    {
        private readonly IEnyActivityContainer mActivityContainer;
        private readonly IEntitySystem mEntitySystem;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IPlayerInfoCollection mPlayerInfos;
        private readonly IReadonlyCommandProcessor mCommandProcessor;

        public ActivityDryrunner(IEnyActivityContainer activityContainer, IEntitySystem entitySystem, IGameworldInstance gameworldInstance, IPlayerInfoCollection playerInfos, IReadonlyCommandProcessor commandProcessor)
        {
            mActivityContainer = activityContainer;
            mEntitySystem = entitySystem;
            mGameworldInstance = gameworldInstance;
            mPlayerInfos = playerInfos;
            mCommandProcessor = commandProcessor;
        }

        /// <summary>
        /// For a position-targeted run, the source agent's own composite is passed as the target. A
        /// new CalculationCache is created, so nothing is reused between calls.
        /// </summary>
        public ActivityResult DryrunActivity(ulong activityId, int sourceAgentId, Core.Compatibility.Math.IntVector2D targetPosition)
        {
            // Contains is evaluated first, so the core lookup only happens for known agents. This
            // overload logs an error on failure; the agent-targeted overload does not.
            if (!mEntitySystem.Contains(sourceAgentId) || !CheckCoreAvailability(sourceAgentId))
            {
                Logger.Error("ActivityDryrunner.DryrunActivity(): Failed Result!");
                return CreateFailedResult(activityId);
            }

            Agent agent = mEntitySystem[sourceAgentId];
            var target = mEntitySystem.GetComponent<IIdentifiableComposite>(agent);
            // Passing true marks the run as area of effect. A fresh empty Composite becomes the
            // workspace that the dry run fills.
            return CreateDryRunnerResult(true, activityId, target, new Composite(), agent, targetPosition, new CalculationCache());
        }

        public ActivityResult DryrunActivity(ulong activityId, int sourceAgentId, int targetAgentId, ICalculationCache calculationCache)
        {
            // The source and target must both exist, and both must have a core present in the
            // entity system.
            if (!mEntitySystem.Contains(sourceAgentId) || !mEntitySystem.Contains(targetAgentId) || !CheckCoreAvailability(sourceAgentId) || !CheckCoreAvailability(targetAgentId))
                return CreateFailedResult(activityId);

            Agent agent = mEntitySystem[sourceAgentId];
            Agent targetAgent = mEntitySystem[targetAgentId];

            var target = mEntitySystem.GetComponent<IIdentifiableComposite>(targetAgent);
            // The target position is derived from the target agent's grid position. The caller's
            // cache lets several dry runs share calculations.
            return CreateDryRunnerResult(false, activityId, target, new Composite(), agent, mEntitySystem.GetComponent<IPositionComponent>(targetAgent).GridPosition, calculationCache);
        }

        /// <summary>
        /// Returns true only when the controller maps the agent to a core and that core is still in
        /// the entity system. A core reference that was removed counts as unavailable.
        /// </summary>
        private bool CheckCoreAvailability(int agentId)
        {
            Agent coreAgent = mGameworldInstance.CoreAgentPowersController.GetCoreForAgentId(agentId);
            return coreAgent != null && mEntitySystem.Contains(coreAgent.Id);
        }

        /// <summary>
        /// The feedback carries FalseCondition as its failing condition, so consumers see the
        /// failure through the normal feedback path. The workspace is an empty Composite.
        /// </summary>
        private static ActivityResult CreateFailedResult(ulong activityId)
        {
            var builder = new ActivityFeedbackBuilder<ActivityParameters>(activityId);
            builder.WithFailingCondition(FalseCondition<ActivityParameters>.Instance);
            return new ActivityResult(new Composite(), builder.Build());
        }

        /// <summary>
        /// Returns true when agentId and the command processor's active agent map to cores with the
        /// same id. Returns false for an unknown agent, when no agent is active, or when either
        /// core lookup returns null.
        /// </summary>
        public bool IsCoreActive(int agentId)
        {
            if (!mEntitySystem.Contains(agentId)) return false;
            
            Agent coreAgent = mGameworldInstance.CoreAgentPowersController.GetCoreForAgentId(agentId);
            int? activeAgentId = mCommandProcessor.ActiveAgentId;
            if (!activeAgentId.HasValue)
                return false;
            Agent activeCoreAgent = mGameworldInstance.CoreAgentPowersController.GetCoreForAgentId(activeAgentId.Value);
            if (coreAgent == null || activeCoreAgent == null)
            {
                Logger.Warning("Cores have already been disposed, but you're trying to access them");
                return false;
            }

            return coreAgent.Id == activeCoreAgent.Id;
        }

        /// <summary>
        /// Builds cost-only parameters with no target, a null feedback builder and VerifyForCosts,
        /// then asks the activity's cost whether it can be afforded. Returns false for an unknown
        /// agent or an agent without a core.
        /// </summary>
        public bool IsSkillActivatable(ulong activityId, int agentId)
        {
            if (!mEntitySystem.Contains(agentId)) return false;
            
            Agent agent = mEntitySystem[agentId];

            var target = mEntitySystem.GetComponent<IIdentifiableComposite>(agent);
            EnyActivity activity = mActivityContainer[activityId];
            
            Agent coreAgent = mGameworldInstance.CoreAgentPowersController.GetCoreForAgentId(agentId);
            if (coreAgent == null) return false;
            IIdentifiableComposite core = mEntitySystem.GetComponent<IIdentifiableComposite>(coreAgent);
            ActivityParameters parameters = new ActivityParametersBuilder()
                .WithSource(target)
                .WithEffectFeedbackBuilder(NullEffectFeedbackBuilder.Instance)
                .WithSourceCore(core)
                .WithGameworldInstance(mGameworldInstance)
                .WithActivityId(activityId)
                .WithMetaGameplay(mPlayerInfos[agent.PlayerID].MetaGameplay)
                .VerifyForCosts()
                .Build();

            return activity.Cost.CanBeAffordedBy(parameters);
        }

        /// <summary>
        /// Looks up the shell in the meta gameplay of the player who owns the entity coreId.
        /// Returns false when the entity is unknown.
        /// </summary>
        public bool IsAetherShellAvailable(ulong aetherShellId, int coreId)
        {
            if (!mEntitySystem.Contains(coreId)) return false;
            return mPlayerInfos[mEntitySystem[coreId].PlayerID].MetaGameplay.HasShell(aetherShellId);
        }

        /// <summary>
        /// Builds the full parameter set: source and source core, target and target core,
        /// workspace, position, cache, and the source player's meta gameplay. It then runs DryRun
        /// on the activity.
        /// </summary>
        private ActivityResult CreateDryRunnerResult(bool isAreaOfEffect, ulong activityId, IIdentifiableComposite target, IComposite workspace, Agent sourceAgent, Core.Compatibility.Math.IntVector2D targetPosition, ICalculationCache calculationCache)
        {
            var source = mEntitySystem.GetComponent<IIdentifiableComposite>(sourceAgent);
            Agent coreAgent = mGameworldInstance.CoreAgentPowersController.GetCoreForAgentId(sourceAgent.Id);
            var sourceCore = mEntitySystem.GetComponent<IIdentifiableComposite>(coreAgent);

            // The target core is resolved from target.Id. In position-targeted runs the target is
            // the source's composite, so the source core and target core are the same there.
            Agent targetAgent = mGameworldInstance.CoreAgentPowersController.GetCoreForAgentId((int) target.Id);
            var targetCore = mEntitySystem.GetComponent<IIdentifiableComposite>(targetAgent);

            EnyActivity activity = mActivityContainer[activityId];
            var paramBuilder = new ActivityParametersBuilder()
                .WithActivityChainWorkspace()
                .WithSource(source)
                .WithTarget(target)
                .WithSourceCore(sourceCore)
                .WithWorkspace(workspace)
                .WithGameworldInstance(mGameworldInstance)
                .WithTargetPosition(targetPosition)
                .WithActivityId(activityId)
                .WithEffectFeedbackBuilder(NullEffectFeedbackBuilder.Instance)
                .WithTargetCore(targetCore)
                .WithCalculationCache(calculationCache)
                .WithMetaGameplay(mPlayerInfos[sourceAgent.PlayerID].MetaGameplay);

            // Only the position-targeted overload passes true.
            if (isAreaOfEffect)
            {
                paramBuilder.WithAoEActivity();
            }

            // VerifyForActivitySystem runs after every With call, including the optional AoE flag,
            // and just before Build.
            ActivityParameters parameters = paramBuilder
                .VerifyForActivitySystem()
                .Build();

            // Effect feedback is routed to NullEffectFeedbackBuilder.Instance, not to a builder
            // the caller can read.
            ActivityFeedback<ActivityParameters> feedback = activity.DryRun(parameters);

            // parameters.Workspace is returned so that ActivityResultReader can inspect the
            // components the dry run added to it.
            return new ActivityResult(parameters.Workspace, feedback);
        }
    }
}

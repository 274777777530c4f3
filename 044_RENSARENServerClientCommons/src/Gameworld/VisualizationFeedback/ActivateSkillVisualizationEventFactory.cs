namespace RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Core.Compatibility.Functional;

    using RENSAREN.Core.Compability.Interfaces.Math;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
    using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

    using AreaOfEffectSimulationResult = RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect.AreaOfEffectSimulationResult;

    /// <summary>
    /// The activate skill visualization event factory.
    /// </summary>
    public class ActivateSkillVisualizationEventFactory
    {
        /// <summary>
        /// The entity system.
        /// </summary>
        private readonly IEntitySystem mEntitySystem;

        /// <summary>
        /// The factory, which builds <see cref="IRuntimePresentationData"/> for a skill data.
        /// </summary>
        private readonly IRuntimePresentationDataFactory mRuntimePresentationDataFactory;

        public ActivateSkillVisualizationEventFactory(IEntitySystem entitySystem, IRuntimePresentationDataFactory runtimePresentationDataFactory)
        {
            this.mEntitySystem = entitySystem;
            this.mRuntimePresentationDataFactory = runtimePresentationDataFactory;
        }

        /// <summary>
        /// Creates the activity system feedback.
        /// </summary>
        /// <param name="agent">
        /// The agent.
        /// </param>
        /// <param name="targetPosition">
        /// The target position.
        /// </param>
        /// <param name="activityResult">
        /// The activity result.
        /// </param>
        /// <param name="effectFeedback">Hookup for effect feedback</param>
        /// <returns>
        /// The <see cref="ActivateSkillVisualizationEvent"/> event.
        /// </returns>
        public ActivateSkillVisualizationEvent CreateActivitySystemFeedback(Agent agent, IntVector2D targetPosition, ActivityResult activityResult, IEffectFeedback effectFeedback)
        {
            // The source position is read from the entity system when this is called, so calling
            // it after a move reports the new cell.
            return new ActivateSkillVisualizationEvent
                       {
                           SkillWasSuccessful = activityResult.Feedback.WasRunSuccessfully,
                           PresentationData =
                               this.mRuntimePresentationDataFactory.CreateRuntimeSkillData(activityResult.Feedback.ActivityId),
                           AttackerId = agent.Id,
                           TargetGridPosition = targetPosition,
                           SourceGridPosition = agent.GetAgentGridPosition(this.mEntitySystem),
                           EffectFeedback = effectFeedback,
                           AoETargetGridPositions = this.GetAoEGridPositions(activityResult.Workspace)
                       };
        }

        /// <summary>
        /// Gets the grid positions which were affected by any type of AoE effect.
        /// </summary>
        /// <param name="workspace">The generated feedback.</param>
        private IEnumerable<IntVector2D> GetAoEGridPositions(Dalvevio.Core.Compatibility.IComposite workspace)
        {
            // Only the first area-of-effect result in the workspace is used; any others are
            // ignored.
            var simulationResult = workspace.GetComponents<AreaOfEffectSimulationResult>().FirstOrDefaultAotCompatible();
            if (simulationResult == null)
            {
                // Without an area-of-effect result this returns an empty list, never null.
                return new List<IntVector2D>();
            }

            // Positions from all iterations are flattened in order and not deduplicated, so a cell
            // hit in two iterations appears twice. The sequence is lazy and is read from the
            // result whenever it is enumerated.
            return simulationResult.AffectedPositionsPerIteration.SelectMany(kvp => kvp.Value);
        }

        /// <summary>
        /// Creates the activity system feedback.
        /// </summary>
        /// <param name="agent">
        /// The agent.
        /// </param>
        /// <param name="target">
        /// The target.
        /// </param>
        /// <param name="activityResult">
        /// The activity result.
        /// </param>
        /// <param name="build">Hookup for effect feedback</param>
        /// <returns>
        /// A <see cref="ActivateSkillVisualizationEvent"/> object, which contains all necessary
        /// information to visualize what happened.
        /// </returns>
        public ActivateSkillVisualizationEvent CreateActivitySystemFeedback(
            Agent agent,
            Agent target,
            ActivityResult activityResult,
            IEffectFeedback build)
        {
            // For a target agent the target cell is its position nearest to the attacker, which
            // matters for agents covering more than one cell.
            var activitySystemFeedback = this.CreateActivitySystemFeedback(
                agent, 
                target.GetNearestPositionTo(agent.GetAgentGridPosition(this.mEntitySystem), this.mEntitySystem), 
                activityResult,
                build);

            // DefenderId is set only by this overload; the position-based one never sets it.
            activitySystemFeedback.DefenderId = target.Id;

            return activitySystemFeedback;
        }
    }
}

/*
 * Gives one place to create visualization feedback. It builds one activate-skill factory and the
 * two spawn builders over the same entity system and presentation factory. Skill activations are
 * assembled by stamping agent ids onto a caller's effect feedback builder and building it. The
 * spawn builders are handed out as shared instances, so values set on them by one caller remain
 * for the next.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
    public class FeedbackFactory : IFeedbackFactory
    {
        /// <summary>
        /// Created once in the constructor and used for both overloads of
        /// CreateActivitySystemFeedback.
        /// </summary>
        readonly ActivateSkillVisualizationEventFactory mActivateSkillVisualizationEventFactory;
        readonly CoreSpawnVisualizationEventBuilder mCoreSpawnVisualizationEventBuilder;
        readonly CharacterSpawnVisualizationEventBuilder mCharacterSpawnVisualizationEventbuilder;

        public FeedbackFactory(IEntitySystem entitySystem, IRuntimePresentationDataFactory runtimePresentationDataFactory)
        {
            mActivateSkillVisualizationEventFactory = new ActivateSkillVisualizationEventFactory(entitySystem, runtimePresentationDataFactory);
            mCoreSpawnVisualizationEventBuilder = new CoreSpawnVisualizationEventBuilder(runtimePresentationDataFactory, entitySystem);
            mCharacterSpawnVisualizationEventbuilder = new CharacterSpawnVisualizationEventBuilder(runtimePresentationDataFactory, entitySystem);
        }

        /// <summary>
        /// Mutates the caller's builder by setting source and target ids, then builds it. With
        /// NullEffectFeedbackBuilder the ids are ignored and the result is empty feedback.
        /// </summary>
        public ActivateSkillVisualizationEvent CreateActivitySystemFeedback(Agent source, Agent target, ActivityResult activityResult, IEffectFeedbackBuilder effectFeedbackBuilder)
        {
            return mActivateSkillVisualizationEventFactory.CreateActivitySystemFeedback(source, target, activityResult,
                effectFeedbackBuilder.WithAgentSourceId(source.Id).WithAgentTargetId(target.Id).Build());
        }

        /// <summary>
        /// Only the source id is set here, so the builder's target id stays at whatever was set
        /// before, which is null for a fresh EffectFeedbackBuilder.
        /// </summary>
        public ActivateSkillVisualizationEvent CreateActivitySystemFeedback(Agent source, IntVector2D targetPosition, ActivityResult activityResult, IEffectFeedbackBuilder effectFeedbackBuilder)
        {
            return mActivateSkillVisualizationEventFactory.CreateActivitySystemFeedback(source, targetPosition, activityResult,
                effectFeedbackBuilder.WithAgentSourceId(source.Id).Build());
        }

        /// <summary>
        /// Returns the same builder instance on every access rather than a new one.
        /// </summary>
        public ICoreSpawnVisualizationEventBuilder CoreSpawnVisualizationEventBuilder
        {
            get { return mCoreSpawnVisualizationEventBuilder; }
        }

        public ICharacterSpawnVisualizationEventBuilder CharacterSpawnVisualizationEventBuilder
        {
            get { return mCharacterSpawnVisualizationEventbuilder; }
        }
    }
}

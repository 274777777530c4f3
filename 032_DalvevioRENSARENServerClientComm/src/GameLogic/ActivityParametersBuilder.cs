/*
 * Builds ActivityParameters through fluent With methods; each sets one member on a single shared
 * instance and returns the builder. Build hands out that same instance, so With calls made after
 * Build still change it. The copy constructor starts a new parameter set from an existing one: it
 * copies the setup members, takes over the current result builder, and marks the builder as
 * copied, which changes how WithTargetPosition treats the original position.
 */
using System;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class ActivityParametersBuilder
    {
        private readonly ActivityParameters mResult;
        /// <summary>
        /// True only after the copy constructor; it stops WithTargetPosition from overwriting
        /// OriginalTargetPosition.
        /// </summary>
        private readonly bool mWasCopied;

        public ActivityParametersBuilder()
        {
            mResult = new ActivityParameters();
        }

        public ActivityParametersBuilder(ActivityParameters original)
        {
            mWasCopied = true;

            // Copies only the listed members. The new instance gets its own id and new workspaces,
            // targets, hit-chance texts, failed conditions and noise data. CustomLookAtPosition,
            // CurrentIteration, EntityForTargetSelection and CanStealthKill stay at their
            // defaults.
            mResult = new ActivityParameters
            {
                Activity = original.Activity,
                EntitySystem = original.EntitySystem,
                GameworldInstance = original.GameworldInstance,
                Usage = original.Usage,
                OriginalTargetPosition = original.OriginalTargetPosition,
                RandomNumberGenerator = original.RandomNumberGenerator,
                Source = original.Source,
                ExecutingEntity = original.ExecutingEntity,
                TargetArea = original.TargetArea,
                OriginalTargetAreaId = original.OriginalTargetAreaId,
                TargetAreaId = original.TargetAreaId,
                TargetAreaDiameter = original.TargetAreaDiameter,
                TargetConeAngle = original.TargetConeAngle,
                TargetPosition = original.TargetPosition,
                VisualizationItemFactory = original.VisualizationItemFactory,
                WeightedBulletDistributionArea = original.WeightedBulletDistributionArea
            };

            // Pushes the original's current result builder, so the original must have one. A later
            // WithCalculationResultBuilder goes on top of it and becomes current.
            mResult.PushBuilder(original.ResultBuilder);
        }

        public ActivityParameters Build()
        {
            return mResult;
        }

        public ActivityParametersBuilder WithSource(Entity source)
        {
            mResult.Source = source;
            return this;
        }

        public ActivityParametersBuilder WithPreviousActivityCosts(ActionCost cost)
        {
            mResult.SourceWorkspace.PreviousActivityCosts = cost;
            return this;
        }

        public ActivityParametersBuilder WithExecutingEntity(Entity executingEntity)
        {
            mResult.ExecutingEntity = executingEntity;
            return this;
        }

        public ActivityParametersBuilder WithTargetPosition(IntVector2D targetPosition)
        {
            mResult.TargetPosition = targetPosition;
            // E.g. a new builder given (3,4) sets both positions to (3,4). A copied builder whose
            // original had OriginalTargetPosition (1,1) moves TargetPosition to (3,4) and keeps
            // (1,1).
            if (!mWasCopied)
            {
                mResult.OriginalTargetPosition = targetPosition;
            }
            return this;
        }

        public ActivityParametersBuilder WithActivity(Activity activity)
        {
            mResult.Activity = activity;
            return this;
        }

        public ActivityParametersBuilder WithUsage(ActivityUsage usage)
        {
            mResult.Usage = usage;
            return this;
        }


        public ActivityParametersBuilder WithEntitySystem(EntitySystem entitySystem)
        {
            mResult.EntitySystem = entitySystem;
            return this;
        }


        public ActivityParametersBuilder WithTarget(Entity entity)
        {
            // Stored as EntityForTargetSelection; it is not added to the target workspaces.
            mResult.EntityForTargetSelection = entity;
            return this;
        }

        public ActivityParametersBuilder WithRandomNumberGenerator(IRandomNumberGenerator randomNumberGenerator)
        {
            mResult.RandomNumberGenerator = randomNumberGenerator;
            return this;
        }

        public ActivityParametersBuilder WithVisualizationItemFactory(
            IVisualizationItemFactory visualizationItemFactory)
        {
            mResult.VisualizationItemFactory = visualizationItemFactory;
            return this;
        }

        public ActivityParametersBuilder WithCalculationResultBuilder(ICalculationResultQueueBuilder builder)
        {
            // Pushes rather than replaces, so after two calls the second builder is the
            // ResultBuilder.
            mResult.PushBuilder(builder);
            return this;
        }

        public ActivityParametersBuilder WithGameworldInstance(IGameworldInstance gameworldInstance)
        {
            mResult.GameworldInstance = gameworldInstance;
            return this;
        }

        public ActivityParametersBuilder WithIdForGroup(Guid groupId)
        {
            // Overrides the generated id; without this call a copy also has a new id of its own.
            mResult.SetIdForGroup(groupId);
            return this;
        }

        public ActivityParametersBuilder WithTriggerActivityContext(ITriggerActivityContext activityTriggerContext)
        {
            mResult.SourceWorkspace.TriggerActivityContext = activityTriggerContext;
            return this;
        }

        public ActivityParametersBuilder WithOriginalTargetPosition(IntVector2D targetPosition)
        {
            // Sets the original position directly, even on a copied builder where
            // WithTargetPosition would leave it alone.
            mResult.OriginalTargetPosition = targetPosition;
            return this;
        }

        public ActivityParametersBuilder WithTargetAreaId(int targetAreaId)
        {
            // Sets the current and the original area id to the same value, on new and copied
            // builders alike, unlike WithTargetPosition.
            mResult.OriginalTargetAreaId = targetAreaId;
            mResult.TargetAreaId = targetAreaId;
            return this;
        }
    }
}

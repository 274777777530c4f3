using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Trigger;

namespace RENSAREN.UnityCommons.Effects
{
    /// <summary>
    /// Helper class to create <see cref="VisualActivityParameters"/> objects.
    /// 
    /// Simplifies construction, given the large number of parameters.
    /// </summary>
    public class VisualActivityParameterBuilder
    {
        /// <summary>
        /// Created once in the constructor and filled in place by every With call; the builder
        /// never makes a second instance.
        /// </summary>
        private readonly VisualActivityParameters mResult;

        /// <summary>
        /// The scene is the only value required up front; every other setting is optional and may
        /// be left unset.
        /// </summary>
        public VisualActivityParameterBuilder(ITimelineScene scene)
        {
            mResult = new VisualActivityParameters(scene);
        }

        /// <summary>
        /// Sets the prematureFinishCallback.
        /// </summary>
        public VisualActivityParameterBuilder WithPrematureCallback(Action prematureFinishCallback)
        {
            mResult.PrematureFinishCallback = prematureFinishCallback;
            return this;
        }

        /// <summary>
        /// Sets the source of the affect.
        /// </summary>
        public VisualActivityParameterBuilder WithSource(ITimelineEntity timelineEntity)
        {
            // Set the source before adding targets, because WithTarget reads its TeamID to sort
            // out enemies.
            mResult.Source = timelineEntity;
            return this;
        }

        /// <summary>
        /// Sets the (optional) source core of the affect.
        /// </summary>
        public VisualActivityParameterBuilder WithSourceCore(ITimelineEntity sourceCore)
        {
            mResult.SourceCore = sourceCore;
            return this;
        }

        /// <summary>
        /// Sets the target of the affect. May appear multiple times.
        /// </summary>
        public VisualActivityParameterBuilder WithTarget(ITimelineEntity timelineEntity)
        {
             // Null targets are skipped silently rather than added. Adding the same entity twice
             // puts it in Targets, and in EnemyTargets when it is an enemy, once per call.
             if (timelineEntity != null)
             {
                 mResult.Targets.Add(timelineEntity);

                 // A target counts as an enemy only when a source is already set and the team IDs
                 // differ, so WithSource must be called before WithTarget; targets added earlier
                 // never enter EnemyTargets.
                 if (mResult.Source != null && (timelineEntity.TeamID != mResult.Source.TeamID))
                     mResult.EnemyTargets.Add(timelineEntity);
             }
             return this;
        }


        /// <summary>
        /// Sets the target core of the affect.
        /// </summary>
        public VisualActivityParameterBuilder WithTargetCore(ITimelineEntity targetCore)
        {
            mResult.TargetCore = targetCore;
            return this;
        }

        /// <summary>
        /// Sets the targeted position on the grid
        /// </summary>
        public VisualActivityParameterBuilder WithTargetGridPosition(IntVector2D position)
        {
            mResult.TargetedGridPosition = position;
            return this;
        }

        /// <summary>
        /// Sets the position of the original act on the grid
        /// </summary>
        public VisualActivityParameterBuilder WithSourceGridPosition(IntVector2D position)
        {
            mResult.SourceGridPosition = position;
            return this;
        }

        /// <summary>
        /// Sets the function triggering the tutorial
        /// </summary>
        public VisualActivityParameterBuilder WithTutorialTrigger(Action<string> triggerTutorial)
        {
            mResult.TriggerTutorialFunction = triggerTutorial;
            return this;
        }

        /// <summary>
        /// Sets the function opening the SkillActivationWindow
        /// </summary>
        public VisualActivityParameterBuilder WithOpenSkillActivationWindow(Action openSkillActivationWindow)
        {
            mResult.OpenSkillActivationWindowFunction = openSkillActivationWindow;
            return this;
        }

        /// <summary>
        /// Sets the function closing the SkillActivationWindow
        /// </summary>
        public VisualActivityParameterBuilder WithCloseSkillActivationWindow(Action closeSkillActivationWindow)
        {
            mResult.CloseSkillActivationWindowFunction = closeSkillActivationWindow;
            return this;
            
        }

        /// <summary>
        /// Returns the built parameters
        /// </summary>
        public VisualActivityParameters Build()
        {
            // Returns the single instance held since construction, not a copy; calling a With
            // method after Build still changes the returned parameters, and calling Build twice
            // yields the same object.
            return mResult;
        }

        /// <summary>
        /// Adds forcedMovementConfiguration to the VisualActivityParameters
        /// </summary>
        public VisualActivityParameterBuilder WithForcedMovementConfigurations(IEnumerable<ForcedMovementConfiguration> configurations)
        {
            // Each configuration is added to the shared Environment, so repeated calls accumulate
            // components rather than replace them. The enumerable is read immediately, and a null
            // argument is not guarded here.
            configurations.Apply(c => mResult.Environment.AddComponent(c));
            return this;
        }
        /// <summary>
        /// Sets the timeslices parameter
        /// </summary>
        public VisualActivityParameterBuilder WithTimeslices(TimeKeysToTimeSlices timeslices)
        {
            mResult.Timeslices = timeslices;
            return this;
        }

        /// <summary>
        /// Sets the visual activity parameter source
        /// </summary>
        public VisualActivityParameterBuilder WithVisualActivityParameterSource(IVisualActivityParameterSource effectFeedback)
        {
            mResult.VisualActivityParameterSource = effectFeedback;
            return this;
        }

        public VisualActivityParameterBuilder WithTargetWorldPosition(Vector2D targetWorldPosition)
        {
            mResult.TargetWorldPosition = targetWorldPosition;
            return this;
        }

        public VisualActivityParameterBuilder WithEnvironmentParameter(ForcedMovementConfiguration forcedMovementConfiguration)
        {
            // Adds to the same Environment as WithForcedMovementConfigurations, so both methods
            // can be combined and their components add up.
            mResult.Environment.AddComponent(forcedMovementConfiguration);
            return this;
        }

        /// <summary>
        /// Kept separate from Targets; setting the main target neither adds it to Targets nor
        /// checks it against the source's team.
        /// </summary>
        public VisualActivityParameterBuilder WithMainTarget(ITimelineEntity timelineEntity)
        {
            mResult.MainTarget = timelineEntity;
            return this;
        }

        public VisualActivityParameterBuilder WithAoeTargetWorldPositions(IEnumerable<Vector2D> worldPositions)
        {
            // Stores the enumerable reference as given, without copying, so later changes to that
            // sequence show through.
            mResult.AoETargetWorldPositions = worldPositions;
            return this;
        }

        public VisualActivityParameterBuilder WithSourceWorldPosition(Vector2D worldCoordinates)
        {
            mResult.SourceWorldPosition = worldCoordinates;
            return this;
        }
        /// <summary>
        /// Use in test scene for correct ChaseCamera setup.
        /// </summary>
        public VisualActivityParameterBuilder InTestScene()
        {
            // There is no way to reset this flag to false through the builder.
            mResult.InTestScene = true;
            return this;
        }

        public VisualActivityParameterBuilder WithTutorialSystem(ITriggerableElement tutorialSystem)
        {
            mResult.TutoríalSystem = tutorialSystem; 
            return this;
        }

        /// <summary>
        /// Specify the maximum changes for statuses
        /// </summary>
        public VisualActivityParameterBuilder WithStatuesValueChanges(int damage, int heal, int aetherGain, int aetherLoss)
        {
            // Replaces any earlier StatusValueChanges as a whole; the four values are passed in
            // the order damage, heal, aether gain, aether loss.
            mResult.StatusValueChanges = new StatusValueChanges(damage, heal, aetherGain, aetherLoss);
            return this;
        }
    }
}

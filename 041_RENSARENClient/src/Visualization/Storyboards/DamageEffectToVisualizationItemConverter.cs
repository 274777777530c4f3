/*
 * Turns a damage feedback into a visualization queue that first pushes the new health to the
 * target entity, then adds a death sequence at zero health and two tutorial triggers.
 * CreateDeathItems builds the death sequence: it flags the entity as dead, finds both players'
 * cores in the scene, works out an aether gain and plays the entity's death timeline through a
 * timeline scope. The entity's HasDied flag is the shared state that stops a second death sequence
 * for the same entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    /// <summary>
    /// Registered only under DamageEffectFeedback, so the cast in ProcessVisualizationItem relies
    /// on the caller choosing this converter by that type.
    /// </summary>
    internal class DamageEffectToVisualizationItemConverter : IEffectFeedbackConverter
    {
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly TimelineFactory mTimelineFactory;
        private readonly IScene mScene;
        private readonly ITutorialSystem mTutorialSystem;

        public DamageEffectToVisualizationItemConverter(
            IUpdateDispatcher updateDispatcher,
            TimelineFactory timelineFactory,
            ITutorialSystem tutorialSystem,
            IScene scene)
        {
            mTutorialSystem = tutorialSystem;
            mScene = scene;
            mUpdateDispatcher = updateDispatcher;
            mTimelineFactory = timelineFactory;
        }

        public IEnumerable<Type> CompatibleFeedbackTypes
        {
            get { yield return typeof (DamageEffectFeedback); }
        }

        public IVisualizationItem ProcessVisualizationItem(FeedbackConverterParameters parameters, ServerClientCommons.Interfaces.GameLogic.AnEffectFeedback effectFeedback)
        {
            var visualizationQueue = new VisualizationQueue();
            // Direct cast: a feedback of any other type throws InvalidCastException here.
            var damageEffectFeedback = (DamageEffectFeedback) effectFeedback;

            // The health update is queued first, so it comes before any death or tutorial items.
            visualizationQueue.ThenDo(
                () => parameters.TargetEntity.UpdateExpectedHealth(damageEffectFeedback.CurrentHealth));

            // The conditions are evaluated when the queue is built. Death items are requested only
            // at zero health, and for a core only if it is already flagged dead, in which case
            // CreateDeathItems returns an empty queue.
            visualizationQueue.ThenIf(damageEffectFeedback.CurrentHealth == 0 &&
                                      (!parameters.TargetEntity.IsCore || parameters.TargetEntity.HasDied),
                () => CreateDeathItems(parameters, damageEffectFeedback));
            // Any DirectDamage feedback fires "kill_champion", whatever the remaining health.
            visualizationQueue.ThenIf(damageEffectFeedback.Reason == StatisticsDamageReason.DirectDamage,
            new ActionAsVisualizationItem(() => mTutorialSystem.Trigger("kill_champion")));
            // Fires "damage_player_ship" only for a core that the scene reports as
            // player-controlled and as a core.
            visualizationQueue.ThenIf(parameters.TargetEntity.IsCore && mScene.IsEntityControlledByPlayer(parameters.TargetEntity) && mScene.IsEntityACore(parameters.TargetEntity),
            new ParallelVisualizationQueue().Enqueue(new ActionAsVisualizationItem(() => mTutorialSystem.Trigger("damage_player_ship"))));
            

            return visualizationQueue;
        }

        private IVisualizationItem CreateDeathItems(FeedbackConverterParameters parameters, DamageEffectFeedback damageEffectFeedback)
        {
            var visualEntity = parameters.TargetEntity;
            // A "Sacrifice" hint sets HasDied before the guard below, so such a death returns an
            // empty queue and plays no timeline.
            if (damageEffectFeedback.VisualizationHint == "Sacrifice") visualEntity.HasDied = true;
            if (visualEntity.HasDied)
                return new VisualizationQueue();

            // Set before the items are built, so a later zero-health feedback for this entity gets
            // an empty queue.
            visualEntity.HasDied = true;

            // SingleOrDefault returns null when no core matches and throws when more than one
            // does. sourCore is the dead entity's own core and destCore is the other player's.
            var sourCore = mScene.VisualEntityManager
                .SingleOrDefault(e => e.IsCore && e.PlayerID == visualEntity.PlayerID);
            var destCore = mScene.VisualEntityManager
                .SingleOrDefault(e => e.IsCore && e.PlayerID != visualEntity.PlayerID);

            // A missing own core is only logged, and the null is still passed to the builder.
            if (sourCore == null) Logger.Info("DETVIC: sourCore=null.");
            int aetherGain = 0;
            var aetherWorld = parameters.SourceCore;

            if (aetherWorld.Aether.IsSet)
            {
                // The gain is capped at 2 and at the free slots. MaxAether 5 with CurrentAether 4
                // gives 1, and CurrentAether 1 gives 2. If Aether is unset, the gain stays 0.
                int emptySlotCount = aetherWorld.Aether.MaxAether - aetherWorld.Aether.CurrentAether;
                aetherGain = Math.Min(2, emptySlotCount);
            }

            VisualActivityParameters visualActivityParameters = new VisualActivityParameterBuilder(mScene)
                .WithVisualActivityParameterSource(new VisualActivityParameterSource(new int[] {visualEntity.ID}, visualEntity.ID, visualEntity.ID))
                .WithSource(visualEntity)
                .WithSourceCore(sourCore)
                .WithTarget(visualEntity)
                .WithTargetCore(destCore)
                .WithTimeslices(parameters.TimeSlices)
                .WithStatuesValueChanges(2, 0, aetherGain, 0)
                .Build();

            var timelineScope = new TimelineScope(visualEntity, mTimelineFactory, 7);

            // Starts the death timeline, fires "Death" unless the hint is "Suicide" (then
            // "DeathWithoutMissile"), and ends with the scope's WaitToPlay item driven by the
            // update dispatcher.
            var deathItem = new VisualizationQueue()
                .Then(timelineScope.CreateAndStartTimeline(visualActivityParameters, visualEntity.VisualizationData.DeathTimeline))
                    .ThenIfElse(
                        // ReSharper disable once AssignNullToNotNullAttribute
                        damageEffectFeedback.VisualizationHint != "Suicide",
                        timelineScope.FireEvent("Death"),
                        timelineScope.FireEvent("DeathWithoutMissile"))
                .Then(timelineScope.WaitToPlay(mUpdateDispatcher));

            return deathItem;
        }
    }
}

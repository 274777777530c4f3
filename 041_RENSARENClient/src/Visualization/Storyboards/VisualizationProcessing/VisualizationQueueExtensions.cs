/*
 * Extension methods that build up a visualization queue through chained calls. Each method appends
 * zero or more items through Enqueue and returns the same queue, so calls can continue. Plain
 * actions and log lines are wrapped as action items, and the conditional helpers decide at build
 * time whether anything is appended. Effect feedback is turned into items by the supplied
 * converter, once per target entity found in the scene; in ThenEffectFeedback each time key's
 * items are grouped into a parallel sub-queue that is appended as one item. The synchronized
 * helpers pair an action item with a wait item, so the queue waits until a callback fires or a
 * timeout passes.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public static class VisualizationQueueExtensions
    {
        /// <summary>
        /// The queue passed in is returned itself, so chained calls all append to one queue.
        /// </summary>
        public static IVisualizationQueue ThenDo(this IVisualizationQueue self, Action action)
        {
            self.Then(new ActionAsVisualizationItem(action));
            return self;
        }

        public static IVisualizationQueue ThenLogInfo(this IVisualizationQueue self, string infoLogMessage)
        {
            // DateTime.UtcNow is read inside the lambda, so the logged
            // minutes:seconds:milliseconds time is when the item runs, not when it was queued.
            self.Then(new ActionAsVisualizationItem(() => Logger.Info("{0:mm:ss:fff}: {1}", DateTime.UtcNow, infoLogMessage)));
            return self;
        }

        public static IVisualizationQueue ThenLogWarn(this IVisualizationQueue self, string warnLogMessage)
        {
            self.Then(new ActionAsVisualizationItem(() => Logger.Warning("{0:mm:ss:fff}: {1}", DateTime.UtcNow, warnLogMessage)));
            return self;
        }

        public static IVisualizationQueue ThenDoSynchronized(this IVisualizationQueue self, IUpdateDispatcher updateDispatcher, Action<Action> action, float timeOut)
        {
            // Both queued items share this one wait item: the action item hands its Finish method
            // to the caller's action, and the wait item completes when Finish is called or timeOut
            // elapses.
            var waitItem = new WaitForCallbackTask(timeOut, "Synchronized visual item timed out");

            self.ThenDo(() => action(waitItem.Finish));

            // This is enqueued after the action item, so the wait comes after the action that is
            // expected to call Finish.
            self.Then(new UpdatableTaskVisualizationItem(updateDispatcher, waitItem));

            return self;
        }

        public static IVisualizationQueue ThenIf(this IVisualizationQueue self, bool condition, Func<IVisualizationItem> func)
        {
            // func is only invoked when condition is true, so the item is never built otherwise.
            if (condition)
                self.Then(func());

            return self;
        }

        public static IVisualizationQueue ThenIf(this IVisualizationQueue self, bool condition, IVisualizationItem item)
        {
            if (condition)
                self.Then(item);

            return self;
        }

        public static IVisualizationQueue ThenIfElse(this IVisualizationQueue self, bool condition, IVisualizationItem itemIfTrue, IVisualizationItem itemIfFalse)
        {
            // The chosen branch goes through Then, so a null branch appends nothing.
            self.Then(condition ? itemIfTrue : itemIfFalse);
            return self;
        }

        public static IVisualizationQueue ThenDoIf(this IVisualizationQueue self, bool condition, Action action)
        {
            if (condition)
                self.Then(new ActionAsVisualizationItem(action));

            return self;
        }

        public static IVisualizationQueue Then(this IVisualizationQueue self, IVisualizationItem item)
        {
            // Null items are ignored and the queue is returned unchanged.
            if (item == null)
                return self;

            self.Enqueue(item);

            return self;
        }

        public static IVisualizationQueue Then(this IVisualizationQueue self, IEnumerable<IVisualizationItem> items)
        {
            if (items == null)
                return self;

            // Each element goes to Enqueue directly, without the null check of the single-item
            // overload.
            foreach (IVisualizationItem item in items)
                self.Enqueue(item);

            return self;
        }

        public static IVisualizationQueue ThenTriggerFeedbacks(this IVisualizationQueue self, Timeslice triggerFeedback, IScene scene, IEffectFeedbackToVisualizationItemConverter effectFeedbackToVisualizationItemConverter)
        {
            // The single timeslice is wrapped under time key 0, so the converter gets a lookup
            // holding only this slice.
            var timeSlices = new TimeKeysToTimeSlices { [0] = triggerFeedback };

            return self.ThenTimeslice(scene, effectFeedbackToVisualizationItemConverter, triggerFeedback, timeSlices);
        }

        public static IVisualizationQueue ThenTriggerFeedbacks(this IVisualizationQueue self, AgentMovementVisualizationEvent agentMovementVisualizationEvent, IScene scene, IEffectFeedbackToVisualizationItemConverter effectFeedbackToVisualizationItemConverter)
        {
            // The moving agent is looked up by indexer with no Exists check, unlike the targets in
            // the loop below.
            IVisualEntity trigger = scene.VisualEntityManager[agentMovementVisualizationEvent.AgentId];

            var timeSlices = new TimeKeysToTimeSlices { [0] = agentMovementVisualizationEvent.ConsumedTriggerFeedback };

            foreach (var targetPosition in agentMovementVisualizationEvent.ConsumedTriggerFeedback)
            {
                // Keys with no entity in the scene are skipped before any indexer lookup.
                if (!scene.VisualEntityManager.Exists(targetPosition.Key))
                    continue;

                IVisualEntity target = scene.VisualEntityManager[targetPosition.Key];
                // The converter receives both the entity and the result of GetSourceCore for it.
                IVisualEntity targetVisualEntity = scene.VisualEntityManager.GetSourceCore(target);

                foreach (AnEffectFeedback feedback in targetPosition.Value)
                    self.Then(effectFeedbackToVisualizationItemConverter.ConvertEffectFeedbacks(null, null, feedback, target, targetVisualEntity, timeSlices));
            }

            // World-level feedback is converted with the moving agent as its target, whereas
            // ThenTimeslice passes null for target and source here.
            foreach (AnEffectFeedback feedback in agentMovementVisualizationEvent.ConsumedTriggerFeedback.Gameworld)
                self.Then(effectFeedbackToVisualizationItemConverter.ConvertEffectFeedbacks(null, null, feedback, trigger, scene.VisualEntityManager.GetSourceCore(trigger), timeSlices));

            return self;
        }

        public static IVisualizationQueue ThenTimeslice(this IVisualizationQueue self, IScene scene, IEffectFeedbackToVisualizationItemConverter effectFeedbackToVisualizationItemConverter, Timeslice timeSlice, TimeKeysToTimeSlices timeSlices)
        {
            // Each key is looked up in the scene's entity manager, and every feedback listed under
            // it becomes one converted item.
            foreach (var targetPosition in timeSlice)
            {
                if (!scene.VisualEntityManager.Exists(targetPosition.Key))
                    continue;

                IVisualEntity target = scene.VisualEntityManager[targetPosition.Key];
                IVisualEntity targetVisualEntity = scene.VisualEntityManager.GetSourceCore(target);

                foreach (AnEffectFeedback feedback in targetPosition.Value)
                    self.Then(effectFeedbackToVisualizationItemConverter.ConvertEffectFeedbacks(null, null, feedback, target, targetVisualEntity, timeSlices));
            }

            foreach (AnEffectFeedback feedback in timeSlice.Gameworld)
                self.Then(effectFeedbackToVisualizationItemConverter.ConvertEffectFeedbacks(null, null, feedback, null, null, timeSlices));

            return self;
        }

        public static IVisualizationQueue ThenEffectFeedback(this IVisualizationQueue self, IScene scene, IEffectFeedbackToVisualizationItemConverter effectFeedbackToVisualizationItemConverter, IEffectFeedback feedback)
        {
            // Keys are visited in the order GetAllTimeKeys yields them. The items of one key share
            // a ParallelVisualizationQueue that is appended to self as a single entry, so keys 0
            // and 1 give two entries, appended in that order.
            foreach (int key in feedback.GetAllTimeKeys())
            {
                Timeslice timeSlice = feedback.GetTimedStepsForTimeKey(key);

                IVisualizationQueue timeslicedVisualizationQueue = new ParallelVisualizationQueue()
                    .ThenTimeslice(scene, effectFeedbackToVisualizationItemConverter, timeSlice, feedback.TimeKeysToTimeSlices);

                self.Then(timeslicedVisualizationQueue);
            }

            return self;
        }

        public static IVisualizationQueue ThenSynchronizeToExpectedState(this IVisualizationQueue self, IScene scene, IUpdateDispatcher updateDispatcher)
        {
            var parallelQueue = new ParallelVisualizationQueue();

            // Apply visits the scene's entities. Each action syncs its entity and calls the
            // callback at once, so that wait ends as soon as the action has run, with 10 as the
            // timeout.
            scene.VisualEntityManager.Apply(e =>
                parallelQueue.ThenDoSynchronized(updateDispatcher, callback =>
                {
                    e.SyncToExpectedState();
                    callback();
                }, 10));

            // The whole parallel group is appended to self as one item.
            return self.Then(parallelQueue);
        }

        public static IVisualizationQueue ThenResetAgentToIdleState(this IVisualizationQueue self, IScene scene, IUpdateDispatcher updateDispatcher)
        {
            var parallelQueue = new ParallelVisualizationQueue();

            // ResetToIdleAnimation receives the finish callback itself, so each wait lasts until
            // the entity calls it or the timeout of 10 passes.
            scene.VisualEntityManager.Apply(e => parallelQueue.ThenDoSynchronized(updateDispatcher, e.ResetToIdleAnimation, 10));

            return self.Then(parallelQueue);
        }
    }
}

/*
 * Keeps triggers in two lists, one for triggers waiting for an event and one for activated
 * triggers waiting to be consumed. UpdateTrigger offers an event to every waiting trigger and
 * moves any that became Active. ConsumeActivatedTriggers runs the active triggers whose scope
 * matches and merges their results into a single Timeslice. After consuming, it sorts each trigger
 * by its new state. UpdateAndConsumeTriggers runs both steps in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

namespace RENSAREN.ServerClientCommons.Trigger
{
    public class TriggerSystem : ITriggerSystem
    {
        private readonly LinkedList<ITrigger> mTriggerList;
        private readonly LinkedList<ITrigger> mActiveTriggers; 

        public TriggerSystem() : this(new LinkedList<ITrigger>(), new LinkedList<ITrigger>())
        {
        }

        public TriggerSystem(LinkedList<ITrigger> triggerList, LinkedList<ITrigger> activeTriggerList)
        {
            mTriggerList = triggerList;
            mActiveTriggers = activeTriggerList;
        }

        public void UpdateTrigger(ITriggerEvent triggerEvent)
        {
            //move activated triggers into the active trigger list and remove them from the trigger list
            foreach (var trigger in mTriggerList)
            {
                trigger.CheckTriggerEvent(triggerEvent);
            }

            // The filtered triggers are first copied with ToList, so the snapshot is complete
            // before RemoveAll changes mTriggerList.
            mActiveTriggers.AddMany((mTriggerList.Where(m => m.TriggerState == TriggerState.Active).ToList()));
            mTriggerList.RemoveAll(m => m.TriggerState == TriggerState.Active);
        }

        public Timeslice ConsumeActivatedTriggers(ITriggerScope triggerScope)
        {
            var resultFeedback = new SingleTimesliceEffectFeedbackBuilder();

            var goingBackToTriggerList = new List<ITrigger>();
            // Matching triggers are copied out and removed from the active list before any of them
            // runs. Triggers whose scope does not match stay in the active list for a later call
            // with another scope.
            var currentActiveTriggers = mActiveTriggers.Where(trigger => triggerScope.ShouldBeConsumed(trigger.Scope)).ToList();
            currentActiveTriggers.Apply(t => mActiveTriggers.Remove(t));

            foreach (var trigger in currentActiveTriggers)
            {
                try
                {
                    // Each trigger's Timeslice is merged into one combined feedback. A trigger
                    // that throws adds nothing to the merged result.
                    var consumeResult = trigger.Consume();
                    resultFeedback.MergeTimeslice(consumeResult);
                    if (trigger.TriggerState == TriggerState.Ready)
                        goingBackToTriggerList.Add(trigger);
                }
                catch (Exception e)
                {
                    trigger.TriggerState = TriggerState.Spent; //A trigger which throws an error shouldn't block the system :P
                    Logger.Error("A trigger threw an Error, set to Spent \n ErrorMessage: {0}", e.ToString());
                }
            }

            // Triggers are sorted after consumption by their state. Active ones wait for the next
            // consume call. Ready ones return to the waiting list below. Any other state,
            // including triggers marked Spent in the catch block, is dropped.
            mActiveTriggers.AddMany(currentActiveTriggers.Where(m => m.TriggerState == TriggerState.Active)); //spent triggers should be removed completely
            mTriggerList.AddMany(goingBackToTriggerList);

            return resultFeedback.BuildTimeslice();
        }

        public Timeslice UpdateAndConsumeTriggers(ITriggerEvent triggerEvent, ITriggerScope triggerScope)
        {
            UpdateTrigger(triggerEvent);
            return ConsumeActivatedTriggers(triggerScope);
        }

        public void AddTrigger(ITrigger trigger)
        {
            mTriggerList.AddLast(trigger);
        }

        /// <summary>
        /// Searches only the waiting list, so triggers in the active list are not returned. The
        /// result is a copied list, so callers can enumerate it while triggers are added.
        /// </summary>
        public IEnumerable<T> GetTriggers<T>() where T : ITrigger
        {
            return mTriggerList.Where(t => t is T && t.TriggerState != TriggerState.Spent).Cast<T>().ToList();
        }
    }
}

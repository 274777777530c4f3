/*
 * Steps through an ordered list of tutorial triggers and accepts only the trigger its enumerator
 * currently points at. A matching Fire that passes the trigger's filter does four things in order:
 * it records the trigger's savepoint with the progress controller, disposes the previous trigger's
 * actions, builds and runs the new actions from the action factory, and advances to the next
 * trigger. A Fire that arrives while actions are executing is queued, then replayed once the
 * controller has advanced, so an action can fire the trigger that follows its own. Load moves the
 * enumerator to the trigger carrying a given savepoint and fires it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Tutorial;

namespace RENSAREN.Client.Tutorial
{
    public class TutorialTriggerController : ITutorialTriggerController
    {
        private readonly List<TutorialTrigger> mTutorialTriggers;
        /// <summary>
        /// Holds each Fire received while actions run. ExecuteFollowups replays them first-in
        /// first-out after the current trigger has advanced.
        /// </summary>
        private readonly Queue<DelayedTutorialTrigger> mFollowupTriggers = new Queue<DelayedTutorialTrigger>();
        private readonly ITutorialActionFactory mTutorialActionFactory;
        private readonly ITutorialProgressController mTutorialProgressController;
        private readonly bool mDebugLoggingEnabled;

        /// <summary>
        /// Holds the actions of the last fired trigger, so that the next Fire, Cleanup or Dispose
        /// can dispose them.
        /// </summary>
        private List<IExecutableTutorialAction> mCurrentActions;

        /// <summary>
        /// Points at the only trigger that Fire accepts. Current is null once the list is exhausted
        /// or if it was empty.
        /// </summary>
        private IEnumerator<TutorialTrigger> mCurrent;
        /// <summary>
        /// Holds the savepoint of the last fired trigger that carried one. HasSavepointFlag and the
        /// duplicate check in Load read it.
        /// </summary>
        private UInt64 mCurrentlyReachedSavepoint;
        /// <summary>
        /// True only while FetchAndExecuteCurrentActions runs actions, which makes a re-entrant
        /// Fire queue instead of running.
        /// </summary>
        private bool mExecutingActions;

        public TutorialTriggerController(IEnumerable<TutorialTrigger> tutorialTriggers, ITutorialActionFactory tutorialActionFactory, ITutorialProgressController tutorialProgressController, bool debugLoggingEnabled)
        {
            mDebugLoggingEnabled = debugLoggingEnabled;
            mTutorialTriggers = tutorialTriggers.ToList();
            mTutorialActionFactory = tutorialActionFactory;
            mTutorialProgressController = tutorialProgressController;
            mCurrentActions = new List<IExecutableTutorialAction>();
            mCurrent = mTutorialTriggers.GetEnumerator();
            // Positions the enumerator on the first trigger. For an empty list Current stays null
            // and every Fire is rejected.
            mCurrent.MoveNext();
        }

        public bool DoesAccept(UInt64 triggerId)
        {
            return mCurrent.Current != null && mCurrent.Current.Id == triggerId;
        }

        public void Fire(UInt64 triggerId)
        {
            Fire(triggerId, null);
        }

        public void Fire(UInt64 triggerId, object contex)
        {
            Fire(triggerId, contex, null);
        }

        public void Fire(UInt64 triggerId, object context, Action onFinishedCallback)
        {
            // An action that calls Fire during its Execute lands here. Running that Fire now would
            // dispose the actions still executing and test the id against a trigger not yet
            // advanced.
            if (mExecutingActions)
            {
                Log("TutorialTriggerController.Fire(): storing {0} for followup use, context and finished callback will be lost!", triggerId.IdToString(typeof (GameLogicIDs.TutorialTriggerIds)));
                mFollowupTriggers.Enqueue( new DelayedTutorialTrigger(triggerId, context, onFinishedCallback) );
                return;
            }

            Log("TutorialTriggerController.Fire(): Trying to fire {0}", triggerId.IdToString(typeof(GameLogicIDs.TutorialTriggerIds)));

            // Any id other than the current trigger is dropped. On this path and on the filter
            // path the callback is not run.
            if (IsCurrentTrigger(triggerId) == false)
            {
                Log("TutorialTriggerController.Fire(): {0} is not current, expected {1}", triggerId.IdToString(typeof (GameLogicIDs.TutorialTriggerIds)),
                    mCurrent.Current != null ? mCurrent.Current.Id.IdToString(typeof (GameLogicIDs.TutorialTriggerIds)) : "<null>");
                return;
            }

            if (VerifyConditions(context) == false)
            {
                Log("TutorialTriggerController.Fire(): {0}'s context does not fullfill condition {1} for context {2}", triggerId.IdToString(typeof(GameLogicIDs.TutorialTriggerIds)), mCurrent.Current.Filter.ToString(), context);
                return;
            }

            // Order matters here: the savepoint and actions are read from mCurrent before
            // UpdateCurrentTrigger moves it, and the old actions are disposed before the list is
            // replaced.
            UpdateSavePoint();
            StopPreviousActions();
            FetchAndExecuteCurrentActions();
            UpdateCurrentTrigger();
            // Followups are tested against the advanced trigger. For example, with triggers A and
            // B, an action of A that fires B is queued, then succeeds here because B is now
            // current.
            ExecuteFollowups();

            if (onFinishedCallback != null)
                onFinishedCallback();
        }

        private void ExecuteFollowups()
        {
            if(mFollowupTriggers.Count == 0)
                return;

            Log("TutorialTriggerController.ExecuteFollowups(): Executing followups");

            // Each replay is a full Fire that may queue and drain further followups. An id that is
            // not current is logged and discarded.
            while (mFollowupTriggers.Count > 0)
            {
                var followup = mFollowupTriggers.Dequeue();
                Fire(followup.Id, followup.Context, followup.FinishCallback);
            }
        }

        public bool HasSavepointFlag(TutorialTriggerFlag flag)
        {
            // Finds the first trigger whose savepoint equals the one last reached. With no match
            // the result is false.
            TutorialTrigger entry = mTutorialTriggers.FirstOrDefaultAotCompatible(t => TutorialTriggerController.IsSavepoint(t, mCurrentlyReachedSavepoint));

            return HasSavepointFlag(flag, entry);
        }

        private static bool HasSavepointFlag(TutorialTriggerFlag flag, TutorialTrigger entry)
        {
            // True if any bit of flag is set in the trigger's flags.
            return entry != null && (entry.Flags & flag) > 0;
        }

        private void Log(string message, params object[] parameters)
        {
            if(mDebugLoggingEnabled)
                Logger.Info(message, parameters);               
        }

        public void Cleanup()
        {
            // Disposes the actions of the last fired trigger and leaves the controller's position
            // and savepoint unchanged.
            mCurrentActions.Apply(a => a.Dispose());
        }

        public void Dispose()
        {
            Cleanup();
        }

        private bool IsCurrentTrigger(UInt64 triggerId)
        {
            return mCurrent.Current != null && mCurrent.Current.Id == triggerId;
        }

        private bool VerifyConditions(object context)
        {
            // A missing trigger or a missing filter counts as passing. Only a filter can reject,
            // and it tests the context given to Fire, which is null when called from Load.
            return mCurrent.Current == null || mCurrent.Current.Filter == null || mCurrent.Current.Filter.Filter(context);
        }

        private void UpdateCurrentTrigger()
        {
            // Past the last trigger Current becomes null, and from then on DoesAccept and Fire
            // reject every id.
            mCurrent.MoveNext();
            Log("TutorialTriggerController.UpdateCurrentTrigger(): NextTrigger: {0}", mCurrent.Current != null ? mCurrent.Current.Id.IdToString(typeof(GameLogicIDs.TutorialTriggerIds)) : "<null>");
        }

        private void UpdateSavePoint()
        {
            // A trigger without a savepoint leaves the stored progress untouched.
            if (mCurrent.Current.SavePoint.HasValue == false)
                return;

            Log("TutorialTriggerController.UpdateSavePoint(): Updating savepoint {0}", mCurrent.Current.SavePoint.Value.IdToString(typeof(GameLogicIDs.SavePoints)));

            // The progress controller takes a signed Int64, so the id is cast here, while
            // mCurrentlyReachedSavepoint keeps the unsigned value.
            mTutorialProgressController.UpdateCurrentTutorialSavePoint((Int64)mCurrent.Current.SavePoint.Value);
            mCurrentlyReachedSavepoint = mCurrent.Current.SavePoint.Value;
        }

        private void FetchAndExecuteCurrentActions()
        {
            // The factory receives the controller itself along with the trigger. Any Fire made
            // while the actions below execute is queued.
            mCurrentActions = mTutorialActionFactory.GetTutorialActionsForTrigger(mCurrent.Current, this).ToList();
            Log("TutorialTriggerController.FetchAndExecuteCurrentActions(): Actions: {0}", string.Join(",", mCurrentActions.Select(a => a.ToString()).ToArray()));
            mExecutingActions = true;
            mCurrentActions.Apply(t => t.Execute());
            mExecutingActions = false;
        }

        private void StopPreviousActions()
        {
            mCurrentActions.Apply(a => a.Dispose());
        }

        public void Load(UInt64 savePointId)
        {
            Load(savePointId, null);
        }

        public void Load(UInt64 savePointId, Action onFinishedCallback)
        {
            // Skips triggers until the first one carrying savePointId. For example, with triggers
            // A, B (savepoint 5) and C, Load(5) leaves the iterator on B after MoveNext.
            IEnumerator<TutorialTrigger> triggerIterator = mTutorialTriggers.SkipWhile(t => IsSavepoint(t, savePointId) == false).GetEnumerator();

            // When no trigger carries that savepoint, the current position is kept but the
            // callback still runs.
            if (triggerIterator.MoveNext() == false)
            {
                Logger.Error("No savepoint found for id {0}", savePointId.FindStringNameForGameLogicId());

                if (onFinishedCallback != null)
                    onFinishedCallback();
                return;
            }

            // Reloading the save point already reached is a no-op unless its trigger is marked
            // AllowDuplicateSavepointLoads.
            if (HasSavepointFlag(TutorialTriggerFlag.AllowDuplicateSavepointLoads) == false && mCurrentlyReachedSavepoint == savePointId)
            {
                if(onFinishedCallback != null)
                    onFinishedCallback();
                return;
            }
            
            Log("TutorialTriggerController.Load(): Loaded: {0}", savePointId.IdToString(typeof(GameLogicIDs.SavePoints)));
            // Swaps in the new iterator so that B is current. Fire then runs B's actions with a
            // null context, records savepoint 5 and advances to C.
            mCurrent = triggerIterator;
            Fire(mCurrent.Current.Id, null, onFinishedCallback);
        }

        public void Set(IMissionTutorialActionReceiver missionTutorialActionReceiver)
        {
            // Forwards the receiver to the action factory, which supplies the actions for every
            // later trigger.
            mTutorialActionFactory.Set(missionTutorialActionReceiver);
        }

        private static bool IsSavepoint(TutorialTrigger t, UInt64 savePointId)
        {
            return t.SavePoint.HasValue && t.SavePoint.Value == savePointId;
        }
    }
}

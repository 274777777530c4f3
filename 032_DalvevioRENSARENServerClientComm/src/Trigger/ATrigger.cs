/*
 * Base for triggers that fire in given turn phases. Consume fires only when the trigger is Active,
 * the subclass's CheckActivationConditions passes and the own-team-turn check passes; it then
 * marks the trigger Spent before calling InternalConsume. Reactivate returns it to Active, or to
 * Spent for one-shot triggers, clears Scheduled and may suspend it. Suspension is a flag kept
 * apart from TriggerState, and Active needs both.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Logging;
using ITriggerDefinition = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.ITriggerDefinition;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public abstract class ATrigger : ITrigger, ISuspendableTrigger, IIdentifieableTrigger
    {
        readonly bool mOneShot;
        readonly bool mSuspendOnReactivate;

        public abstract bool CheckActivationConditions(RuntimeTriggerContext context);

        protected abstract void InternalConsume(TriggerParameters triggerParameters);

        protected TriggerState TriggerState { get; set; }

        /// <summary>
        /// Takes the id, the one-shot flag, the suspended-on-start flag and the
        /// suspend-on-reactivate flag from the definition.
        /// </summary>
        protected ATrigger(IEnumerable<TurnPhase> activationTurnPhases, ITriggerDefinition triggerDefinition) : this(triggerDefinition.Id, activationTurnPhases, triggerDefinition.OneShotTrigger, triggerDefinition.SuspendedOnStart, triggerDefinition.SuspendOnReactivate)
        {
        }

        protected ATrigger(string id, IEnumerable<TurnPhase> turnPhases, bool oneShot, bool isSuspendedOnStart, bool suspendOnReactivate)
        {
            mOneShot = oneShot;
            mSuspendOnReactivate = suspendOnReactivate;
            // Every trigger starts Active, but a subclass constructor may overwrite this after the
            // base constructor has run.
            TriggerState = TriggerState.Active;

            Id = id;
            IsSuspendedOnStart = isSuspendedOnStart;
            IsSuspended = isSuspendedOnStart;
            TurnPhases = turnPhases;
        }

        public bool OneShot => mOneShot;

        public string Id { get; }

        public TriggerSnapshot GetSnapshot()
        {
            return new TriggerSnapshot
            {
                Id = Id,
                IsSuspended = IsSuspended,
            };
        }

        public bool IsSuspendedOnStart { get; }

        public IEnumerable<TurnPhase> TurnPhases { get; }

        public void Consume(RuntimeTriggerContext context)
        {
            if (!Active || !CheckActivationConditions(context))
            {
                // No activation; no log entry needed since many triggers are not triggered every turn and would spam the log.
                return;
            }

            if (!CanTriggerOwnTeamTurn(context))
            {
                // No log entry needed for the same reason as above.
                return;
            }

            // Set before InternalConsume, so Active is already false while the activities run and
            // stays false until Reactivate.
            TriggerState = TriggerState.Spent;

            InternalConsume(context.Parameters);
        }

        protected virtual bool CanTriggerOwnTeamTurn(RuntimeTriggerContext context)
        {
            // This phase is logged as an error and refused here; a subclass has to override this
            // method to allow it.
            if (context.Parameters.TurnPhase == TurnPhase.SimulationStartTurnOwnGroup)
            {
                Logger.Default.Error(string.Format("Behaviour for {0} for turnphase 'SimulationStartTurnOwnGroup' isn't implemented. ", GetType().Name));
                return false;
            }

            return true;
        }

        public virtual void Reactivate()
        {
            // A one-shot trigger goes back to Spent, so after it fires once, Reactivate never
            // makes it pass Consume's Active check again.
            TriggerState = mOneShot ? TriggerState.Spent : TriggerState.Active;
            Scheduled = false;

            if (mSuspendOnReactivate)
            {
                // Goes through the virtual SuspendOperation, so any subclass override runs as
                // well.
                SuspendOperation();
            }
        }

        public void Deactivate()
        {
            // Reactivate overwrites this state, so a later Reactivate undoes Deactivate.
            TriggerState = TriggerState.ToBeRemoved;
        }

        public void SetScheduled()
        {
            Scheduled = true;
        }

        public bool Scheduled { get; private set; }

        public virtual void SuspendOperation()
        {
            IsSuspended = true;
        }

        public virtual void ResumeOperation()
        {
            IsSuspended = false;
        }

        /// <summary>
        /// For example, TriggerState Active with IsSuspended true gives false, so Consume does
        /// nothing.
        /// </summary>
        public bool Active => TriggerState == TriggerState.Active && !IsSuspended;

        public bool Spent => TriggerState == TriggerState.Spent;

        public bool ToBeRemoved => TriggerState == TriggerState.ToBeRemoved;

        public bool IsSuspended { get; private set; }

        public override string ToString()
        {
            return $"{GetType().Name}(Id: '{Id}')";
        }
    }
}

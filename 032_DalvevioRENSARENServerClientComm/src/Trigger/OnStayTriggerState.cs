/*
 * Turn-phase trigger bound to SimulationStartTurn only, which passes each consume to a callback.
 * Its activation conditions always pass, so whether it fires depends only on TriggerState and
 * suspension, which the owner sets through ChangeStayTriggerState.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    internal class OnStayTriggerState : ATrigger
    {
        private readonly Action<TriggerParameters> mConsumeCallback;

        public OnStayTriggerState(IMovementTriggerDefinition movementTriggerDefinition, Action<TriggerParameters> consumeCallback, bool activationConditionsFulfilledOnStart) : base(new[] { TurnPhase.SimulationStartTurn }, movementTriggerDefinition)
        {
            mConsumeCallback = consumeCallback;
            // If the conditions fail at construction, it starts Spent and does not fire until
            // ChangeStayTriggerState(true) is called.
            TriggerState = activationConditionsFulfilledOnStart ? TriggerState.Active : TriggerState.Spent;
        }

        protected override void InternalConsume(TriggerParameters triggerParameters)
        {
            mConsumeCallback(triggerParameters);
        }

        public override bool CheckActivationConditions(RuntimeTriggerContext context)
        {
            return true;
        }

        public bool ChangeStayTriggerState(bool newState)
        {
            // This compares with Active, which also counts suspension. For example, a suspended
            // trigger in the Active state asked for true gets no state change but still returns
            // true.
            if (Active == newState)
                return false;
            
            if (newState && TriggerState != TriggerState.Active)
                TriggerState = TriggerState.Active;
            else if (!newState && TriggerState != TriggerState.Spent)
                TriggerState = TriggerState.Spent;
            return true;
        }
    }
}

/*
 * Base for commands aimed at one agent. It stores the agent id and creation time, and runs the
 * subclass's ExecuteCommand only when that id matches the agent in the current turn slot. IsSane
 * performs the same check without throwing and records a message. Execute throws
 * InvalidTargetAgentException on a mismatch.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
    public abstract class AnAgentCommand : ICommand
    {
        private readonly int mAgentID;

        protected AnAgentCommand(int agentID)
        {
            mAgentID = agentID;
            // ExecutionTime starts as the UTC creation time, but its public setter allows it to be
            // overwritten.
            ExecutionTime = DateTime.UtcNow;
        }

        protected abstract void ExecuteCommand(Agent agent);

        /// <summary>
        /// Only IsSane sets this, on failure. It keeps the last failure message and is not cleared
        /// when a later check passes.
        /// </summary>
        public string ReasonForInsanity
        {
            get;
            private set;
        }

        public void Execute(ICommandContext context)
        {
            // When the slot has no agent, -1 is passed as the current agent id in the exception.
            if (context.CurrentTurnSlot.Agent == null) throw new InvalidTargetAgentException(-1, mAgentID);
            if (context.CurrentTurnSlot.Agent.Id != mAgentID) throw new InvalidTargetAgentException(context.CurrentTurnSlot.Agent.Id, mAgentID);
            ExecuteCommand(context.CurrentTurnSlot.Agent);
        }

        public bool IsSane(ICommandContext context)
        {
            if (context.CurrentTurnSlot.Agent == null)
            {
                ReasonForInsanity = string.Format("Current slot has no Agent, there CAN'T be a valid agent command!");
                return false;
            }

            if (context.CurrentTurnSlot.Agent.Id != mAgentID)
            {
                ReasonForInsanity = string.Format("Agent specified in command({0}) does not match currently active agent({1}).", mAgentID, context.CurrentTurnSlot.Agent.Id);
                return false;
            }

            return true;
        }

        protected int AgentID
        {
            get { return mAgentID; }
        }

        public DateTime ExecutionTime { get; set; }
    }
}

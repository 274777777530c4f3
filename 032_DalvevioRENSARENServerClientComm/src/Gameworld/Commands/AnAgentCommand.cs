using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands
{
    /// <summary>
    /// An abstract base class for commands which are relevant for an agent.
    /// </summary>
    public abstract class AnAgentCommand : ICommand
    {
        /// <summary>
        /// The ID of the agent.
        /// </summary>
        private readonly int mAgentID;

	    /// <summary>
	    /// The command's user-friendly description.
	    /// </summary>
	    public abstract string CommandTraceInfo { get; }

	    /// <summary>
        /// Executes the command for one entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        protected abstract void ExecuteCommand(Entity entity);

        /// <summary>
        /// The agent's ID.
        /// </summary>
        protected int AgentID
        {
            get { return mAgentID; }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="AnAgentCommand"/> class.
        /// </summary>
        /// <param name="agentID">The agent ID.</param>
        protected AnAgentCommand(int agentID)
        {
			mAgentID = agentID;
		}
		/// <summary>
		/// Gets the agent id.
		/// </summary>
		/// <value>The agent id.</value>
		public int AgentId { get { return mAgentID; } }

        /// <summary>
        /// Executes the command within a command context.
        /// </summary>
        /// <param name="context">The command context.</param>
		/// <exception cref="InvalidTargetAgentException">Is thrown if the command is executed within the wrong command context.</exception>
		public void Execute(ICommandContext context)
        {
            // A missing entity is logged and the command is skipped rather than thrown.
            if (context.Entity == null)
            {
                Logger.Default.Error("context.Entity == null, cannot execute {0} for {1}", GetType().Name, mAgentID);
                return;
            }

            // Commands are bound to one agent; running one against another entity is a caller
            // error and throws.
            if (context.Entity.Id != mAgentID)
            {
                throw CreateInvalidTargetAgentException(context);
            }

            ExecuteCommand(context.Entity);
        }

		/// <summary>
		/// Only reached after the null check, so context.Entity is set here.
		/// </summary>
		private InvalidTargetAgentException CreateInvalidTargetAgentException(ICommandContext context)
		{
			return
				new InvalidTargetAgentException(
					"Command for agent " + mAgentID +
					" cannot be executed for agent " + context.Entity.Id);
		}
	}
}

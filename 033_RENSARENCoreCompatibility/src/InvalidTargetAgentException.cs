using System;

namespace RENSAREN.Core.Compatibility
{
	/// <summary>
	/// Exception that is thrown when a message is tried to send to another agent
	///  </summary>
	public class InvalidTargetAgentException : Exception
	{
		/// <summary>
		/// Creates a new instance of this class
		/// </summary>
		public InvalidTargetAgentException(int currentAgentId, int targetAgentId)
			: base(string.Format("Command for agent {0} cannot be executed for agent {1}.", targetAgentId, currentAgentId))
		{
			
		}

		/// <summary>
		/// The message is used exactly as given, with no agent ids added.
		/// </summary>
		public InvalidTargetAgentException(string message) : base(message)
		{
		}
	}
}

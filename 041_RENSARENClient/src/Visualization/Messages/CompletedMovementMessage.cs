/*
 * Payload-free singleton message signalling that a movement has completed.
 */
namespace RENSAREN.Client.Visualization.Messages
{
	public class CompletedMovementMessage
	{
		private CompletedMovementMessage()
		{
		}

		public static readonly CompletedMovementMessage Instance = new CompletedMovementMessage();
	}
}

/*
 * Payload-free singleton message signalling that an action has completed.
 */
namespace RENSAREN.Client.Visualization.Messages
{
	public class CompletedActionMessage
	{
		private CompletedActionMessage()
		{
		}

		public static readonly CompletedActionMessage Instance = new CompletedActionMessage();
	}
}

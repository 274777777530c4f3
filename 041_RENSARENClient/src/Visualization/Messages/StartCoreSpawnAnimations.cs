namespace RENSAREN.Client.Visualization.Messages
{
	/// <summary>
	/// Starts core spawn animations.
	/// </summary>
	public class StartCoreSpawnAnimations
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RENSAREN.Client.Visualization.Messages.StartCoreSpawnAnimations"/> class.
		/// </summary>
		public StartCoreSpawnAnimations()
		{
		}
	}
}

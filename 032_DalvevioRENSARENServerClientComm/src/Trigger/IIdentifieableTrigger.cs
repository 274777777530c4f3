namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	/// <summary>
	/// Defines <see cref="ITrigger"/> that can be identified via its dedicated id.
	/// </summary>
	public interface IIdentifieableTrigger
	{
		/// <summary>
		/// Gets the unique ID that is assigned by the user.
		/// </summary>
		string Id { get; }
		
		/// <summary>
		/// Create a state based snapshot
		/// </summary>
		/// <returns><see cref="TriggerSnapshot"/> based on current state. The ID will not persist.</returns>
		TriggerSnapshot GetSnapshot();
	}
}

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	/// <summary>
	/// Defines <see cref="ITrigger"/> that <i>can</i> be <see cref="IIdentifieableTrigger"/> and <i>can</i> be suspended.
	/// </summary>
	public interface ISuspendableTrigger : IIdentifieableTrigger 
	{
		/// <summary>
		/// Gets whether this <see cref="ISuspendableTrigger"/> is suspended on start.
		/// </summary>
		bool IsSuspendedOnStart { get; }
		
		/// <summary>
		/// Gets whether this <see cref="ISuspendableTrigger"/> is currently in suspend mode.
		/// </summary>
		bool IsSuspended { get; }

		/// <summary>
		/// Put this <see cref="ISuspendableTrigger"/> into suspend mode that prohibit any further execution.
		/// </summary>
		void SuspendOperation();

		/// <summary>
		/// Resumes execution of this <see cref="ISuspendableTrigger"/>
		/// </summary>
		void ResumeOperation();
	}
}

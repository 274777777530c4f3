namespace RENSAREN.UnityCommons.Effects
{
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

	/// <summary>
	/// An empty timeline effect for marking the end of a timeline.
	/// </summary>
    [UsedImplicitly]
	public class TimelineEndEffect : AVisualEffect
	{
		/// <summary>
		/// Method overriden by the child class for custom execution of the timeline data set.
		/// </summary>
		protected override void Execute()
		{
			// The finish callback runs before the timeline is marked finished and then reset.
			VisualEffectParameters.InvokeFinishCallback();

			OwningTimeline.Finished();

			OwningTimeline.ResetAndDeactivate();
		}
    }
}

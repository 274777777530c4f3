namespace RENSAREN.UnityCommons.Effects
{
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    [UsedImplicitly]
	public class TimelineNotifyVisualizationItem : AVisualEffect
	{
        /// <summary>
        /// Method overriden by the child class for custom execution of the timeline data set.
        /// </summary>
        protected override void Execute()
		{
			// The effect is marked finished before the callback, which is the reverse of
			// TimelineEndEffect's order.
			OwningTimeline.EffectFinished(this);

			VisualEffectParameters.InvokeFinishCallback();
		}
	}
}

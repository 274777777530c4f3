using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Timing;

namespace RENSAREN.Client.Visualization.Items
{
    /// <summary>
    /// Holds the queue for the given seconds of scaled game time, counted by the update dispatcher
    /// from the moment the step starts.
    /// </summary>
    public class DelayVisualizationItem : AVisualizationItem
    {
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly float mDelayInSeconds;

        public DelayVisualizationItem(IUpdateDispatcher updateDispatcher, float delayInSeconds)
        {
            mUpdateDispatcher = updateDispatcher;
            mDelayInSeconds = delayInSeconds;
        }

        public override void Execute()
        {
            mUpdateDispatcher.Schedule(new DelayTask(mDelayInSeconds) { Callback = GetFinishCallback() });
        }

        public override string ToString()
        {
            return $"{nameof(DelayVisualizationItem)}(delay: {mDelayInSeconds})";
        }
    }
}

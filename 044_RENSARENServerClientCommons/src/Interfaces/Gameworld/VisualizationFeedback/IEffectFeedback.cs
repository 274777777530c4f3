/*
 * Effect feedback grouped into timeslices under integer time keys, plus the agent queries it
 * inherits.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public interface IEffectFeedback : IVisualActivityParameterSource
	{
        IEnumerable<int> GetAllTimeKeys();
        Timeslice GetTimedStepsForTimeKey(int key);
        TimeKeysToTimeSlices TimeKeysToTimeSlices { get; }
    }
}

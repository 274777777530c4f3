/*
 * Maps a value to a named state by inclusive ranges. SegmentationState returns the State of the
 * first range, in list order, that contains the value, so with ("Low", 0, 50) and ("High", 50,
 * 100) the value 50 gives "Low". With no match it returns a message string naming the value, not
 * null.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class StateRange
    {
        public string State { get; set; }
        public float From { get; set; }
        public float To { get; set; }

        public StateRange ()
        {
        }

        public StateRange (string state, float from, float to)
        {
            State = state;
            From = from;
            To = to;
        }

        public static string SegmentationState (List<StateRange> segmentation, float value)
        {
            foreach (StateRange range in segmentation)
            {
                if (value >= range.From && value <= range.To)
                {
                    return range.State;
                }
            }

            return string.Format ("No Segmenation For Value {0}", value);
        }
    }
}

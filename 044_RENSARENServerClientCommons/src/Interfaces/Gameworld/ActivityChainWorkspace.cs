/*
 * Holds state shared across an activity chain: whether a forced movement was interrupted, and a
 * list of subsequent activities that starts empty.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class ActivityChainWorkspace
    {
        public bool InterruptedForceMovement { get; set; }
        public List<ASubsequentActivity> SubsequentActivities { get; private set; }

        public ActivityChainWorkspace()
        {
            SubsequentActivities = new List<ASubsequentActivity>();
        }
    }
}

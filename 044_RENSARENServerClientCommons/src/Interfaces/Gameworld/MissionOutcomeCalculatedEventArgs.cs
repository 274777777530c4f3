/*
 * Event arguments that carry a calculated mission outcome to handlers; the outcome is fixed at
 * construction.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class MissionOutcomeCalculatedEventArgs : EventArgs
    {
        public IMissionOutcome MissionOutcome { get; private set; }

        public MissionOutcomeCalculatedEventArgs(IMissionOutcome missionOutcome)
        {
            // Stored as given, with no null check, and not settable afterwards.
            MissionOutcome = missionOutcome;
        }
    }

}

/*
 * An area limited to certain teams: its GameObject given as a string, the team numbers as an int
 * array, and status-value conditions for activation.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface ITeamSpecificArea {
        string GameObject { get; }
        int[] Team { get; }
        IEnumerable<StatusValueTriggerCondition> ActivationConditions { get; }
    }
}

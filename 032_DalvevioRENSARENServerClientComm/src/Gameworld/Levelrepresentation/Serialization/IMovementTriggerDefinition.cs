/*
 * Serializable trigger fired by movement over a trigger area of grid cells. It has activity lists
 * for enter, leave and stay, team ids, activation conditions, and flags for team constraints,
 * all-team-member constraints and firing on each tile.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public interface IMovementTriggerDefinition : ITriggerDefinition
    {
        bool TeamConstraint { get; }

        bool AllTeamMemberConstraint { get; }

        bool FireOnEachTile { get; }

        ActivityRef[] OnEnterActivities { get; }

        ActivityRef[] OnLeaveActivities { get; }

        ActivityRef[] OnStayActivities { get; }

        int[] Team { get; }

        StatusValueTriggerCondition[] ActivationConditions { get; }

        System.Collections.Generic.IEnumerable<IntVector2D> DeserializedTriggerArea { get; }

        string GameObject { get; }
    }
}

/*
 * A movement trigger area for export. Team and identity data come from its base interfaces, and it
 * adds team and all-member constraints, flags for one-shot and per-tile firing, and activity lists
 * for entering, leaving and staying.
 */
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IMovementTrigger : ITeamSpecificArea, IIdentifieableTrigger {
        bool AllTeamMemberConstraint { get; }
        bool TeamConstraint { get; }
        bool OneShotTrigger { get; }
        bool FireOnEachTile { get; }
        IEnumerable<EditorTriggerActivity> OnEnterActivities { get; }
        IEnumerable<EditorTriggerActivity> OnLeaveActivities { get; }
        IEnumerable<EditorTriggerActivity> OnStayActivities { get; }
    }
}

/*
 * Spawn point data for export. It holds an id, template, priority, grid position and view
 * direction, and activity lists for death, activation, deactivation and spawning. It also has
 * player-spawn and role-spawn flags with a role name, a unique GameObject identifier, blocked
 * cells, override flags, a status-value condition, named anchors and additional components.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface ISpawnPoint {
        string SpawnPointId { get; }
        int Template { get; }
        int SpawnPriority { get; }

        IntVector2D Position { get; }

        IntVector2D ViewDirection { get; }

        List<EditorTriggerActivity> DeathActivities { get; }

        List<EditorTriggerActivity> OnActivatedActivities { get; }

        List<EditorTriggerActivity> OnDeactivatedActivities { get; }

        List<EditorTriggerActivity> OnSpawnActivities { get; }

        bool IsPlayerSpawn { get; }
        bool IsRoleSpawn { get; }
        string RoleName { get; }
        string UniquieGameObjectIdentifier { get; }

        /// <summary>
        /// Grid cells this spawn point marks as blocked, in the same IntVector2D form as Position.
        /// </summary>
        IntVector2D[] BlockedGridCells { get; }

        bool InteractiveObjectOverride { get; }

        bool IgnoreOverrideSet { get; }

        StatusValueTriggerCondition Condition { get; }

        /// <summary>
        /// Anchors are keyed by name, with positions given as Vector3D from
        /// RENSAREN.Core.Compatibility.Math rather than as Unity vectors.
        /// </summary>
        Dictionary<string, Vector3D> GetAnchors();

        IEnumerable<IInstantiableComponent> AdditionalComponents { get; }
    }
}

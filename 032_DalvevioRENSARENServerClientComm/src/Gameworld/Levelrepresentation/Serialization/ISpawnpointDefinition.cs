using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    /// <summary>
    /// A single spawn position together with its unit template and activities.
    /// </summary>
    public interface ISpawnpointDefinition
    {
        int ID { get; }

        /// <summary>
        /// Priority decides the order in which points are chosen.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// In grid coordinates
        /// </summary>
        global::RENSAREN.Core.Compatibility.Serialization.SerializableIntVector2 Position { get; }

        /// <summary>
        /// The facing of the unit when it spawns.
        /// </summary>
        global::RENSAREN.Core.Compatibility.Serialization.SerializableIntVector2 ViewDirection { get; }

        /// <summary>
        /// The id of the template used to create the unit.
        /// </summary>
        int Template { get; }

        StatusValueTriggerCondition Condition { get; set; }

        ActivityRef[] DeathActivities { get; }

        ActivityRef[] OnSpawnActivities { get; set; }

        /// <summary>
        /// Named anchor positions in 3D, keyed by name.
        /// </summary>
        Dictionary<string, Vector3D> Anchors { get; set; }

        /// <summary>
        /// Player spawns and role spawns are marked by separate flags.
        /// </summary>
        bool IsPlayerSpawn { get; }

        bool IsRoleSpawn { get; }

        /// <summary>
        /// Name of the player role spawn
        /// </summary>
        string RoleName { get; }

        /// <summary>
        /// Name of the game object spawn if spawn point
        /// </summary>
        string UniqueGameObjectIdentifier { get; }

        /// <summary>
        /// Unique ID of the player spawn points
        /// </summary>
        string SpawnPointId { get; }

        /// <summary>
        /// Extra components added to the unit when it spawns.
        /// </summary>
        List<IInstantiableComponent> AdditionalComponents { get; set; }
    }
}

/*
 * Gathers what is needed to spawn one character: per-spawn values passed by the caller (spawn
 * point id, team, template, position, squad) plus properties read from a spawn point definition.
 * All properties are get-only and are set once in the constructor. IsMultiTileSpawn is the only
 * derived value.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System.Collections.Generic;

    using global::RENSAREN.Core.Compatibility.Math;

    using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
    using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

    public class CharacterSpawnInfo
    {
        public bool IsPlayerSpawn { get; }

        public bool IsRoleSpawn { get; }

        public string RoleName { get; }

        /// <summary>
        /// Filled from the definition's SpawnPointId string, not from the SpawnPointId constructor
        /// argument.
        /// </summary>
        public string CharacterId { get; }

        public IEnumerable<ActivityRef> DeathActivities { get; }

        public IEnumerable<ActivityRef> OnSpawnActivities { get; }

        public string UniqueGameObjectIdentifier { get; }

        public StatusValueTriggerCondition Condition { get; }

        public Dictionary<string, Vector3D> Anchors { get; }

        public SpawnPointId SpawnPointId { get; }

        public SquadSpawnInfo SquadSpawnInfo { get; }

        public int TeamId { get; }

        public int TemplateId { get; }

        public SpawnPosition SpawnPosition { get; }

        public List<IInstantiableComponent> AdditionalComponents { get; }

        /// <summary>
        /// The definition must be non-null, since every definition-based property is read from it
        /// without a check.
        /// </summary>
        public CharacterSpawnInfo(
            SpawnPointId spawnPointId,
            int teamId,
            int templateId,
            SpawnPosition spawnPosition,
            ISpawnpointDefinition spawnpointDefinition,
            SquadSpawnInfo squadSpawnInfo)
        {
            this.IsPlayerSpawn = spawnpointDefinition.IsPlayerSpawn;
            this.SpawnPointId = spawnPointId;
            this.SquadSpawnInfo = squadSpawnInfo;
            this.TeamId = teamId;
            this.TemplateId = templateId;
            this.SpawnPosition = spawnPosition;
            this.IsRoleSpawn = spawnpointDefinition.IsRoleSpawn;
            this.RoleName = spawnpointDefinition.RoleName;
            this.UniqueGameObjectIdentifier = spawnpointDefinition.UniqueGameObjectIdentifier;
            this.DeathActivities = spawnpointDefinition.DeathActivities;
            this.OnSpawnActivities = spawnpointDefinition.OnSpawnActivities;
            this.CharacterId = spawnpointDefinition.SpawnPointId;
            this.Condition = spawnpointDefinition.Condition;
            this.Anchors = spawnpointDefinition.Anchors;
            this.AdditionalComponents = spawnpointDefinition.AdditionalComponents;
        }

        /// <summary>
        /// True when a unique game object identifier is set; null and empty both count as not
        /// multi-tile.
        /// </summary>
        public bool IsMultiTileSpawn()
        {
            return !string.IsNullOrEmpty(this.UniqueGameObjectIdentifier);
        }
    }
}

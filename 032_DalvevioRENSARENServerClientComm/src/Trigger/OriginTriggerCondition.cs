/*
 * Trigger condition that holds only when the source entity of the trigger context has a
 * CharacterSpawnInfoComponent whose spawn point id equals the configured one. The id is set once
 * through the constructor and read back through SpawnPointId. The parameterless constructor exists
 * for serialization and leaves the id at 0.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class OriginTriggerCondition : ATriggerCondition, IComponent
    {
        /// <summary>
        /// The field is marked IgnoreInSavegame and is readonly, so only the constructor that takes
        /// an id gives it a value other than 0.
        /// </summary>
        [IgnoreInSavegame] readonly int mSpawnPointId;

        public int SpawnPointId { get { return mSpawnPointId; } }

        /// <summary>
        /// For serialization
        /// </summary>
        // ReSharper disable once UnusedMember.Global
        [UsedImplicitly]
        public OriginTriggerCondition() { }

        public OriginTriggerCondition(int spawnPointId)
        {
            mSpawnPointId = spawnPointId;
        }

        public override bool IsFulfilledBy(RuntimeTriggerContext context)
        {
            var entitySystem = context.Parameters.EntitySystem;
            var entity = context.Parameters.Source;

            CharacterSpawnInfoComponent characterSpawnInfoComponent;
            // An entity without a CharacterSpawnInfoComponent never fulfils the condition,
            // whatever its spawn point.
            if (!entitySystem.TryGetComponent(entity, out characterSpawnInfoComponent))
            {
                return false;
            }

            return characterSpawnInfoComponent.SpawnPointId == mSpawnPointId;
        }
    }
}

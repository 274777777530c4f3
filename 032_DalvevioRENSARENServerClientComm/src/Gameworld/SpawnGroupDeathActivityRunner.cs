/*
 * Runs the death activities of a spawn group once the group has died, acting as a listener that
 * the spawn-group tracker notifies. Each activity reference is started through the gameworld's
 * activity system with the environment entity as its source. It is handed the grid origin and the
 * reference's own number and string context entries.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;
using Turnbased = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class SpawnGroupDeathActivityRunner : ISpawnGroupDeathListener
    {
        private readonly IGameworldInstance mGameworld;

        public SpawnGroupDeathActivityRunner(IGameworldInstance gameworld)
        {
            mGameworld = gameworld;
        }

        public void OnSpawnGroupDied(Turnbased.SpawnGroup.SerializableData spawnGroup)
        {
            // Activities start in the order the spawn group data lists them; an empty list runs
            // nothing.
            foreach (ActivityRef deathActivity in spawnGroup.DeathActivities)
            {
                // The environment entity is used here rather than any group member, since every
                // member has already died or despawned when this is called.
                mGameworld.ActivitySystem.RunActivity(
                    deathActivity.ActivityId,
                    new TriggerActivityContext(deathActivity.NumberContextEntries,
                                               deathActivity.StringContextEntries),
                    mGameworld.EnvironmentEntity,
                    IntVector2D.Zero,
                    null,
                    null,
                    0);
            }
        }
    }
}

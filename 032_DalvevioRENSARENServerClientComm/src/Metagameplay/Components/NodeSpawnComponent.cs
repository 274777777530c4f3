/*
 * Holds spawn settings for a node, a player-spawn flag and a template id, which the savegame skips
 * and Instantiate copies.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    public class NodeSpawnComponent : IInstantiableComponent
    {
        /// <summary>
        /// Both are public fields that default to false and 0 when not set.
        /// </summary>
        [IgnoreInSavegame] public bool IsPlayerSpawn;
        [IgnoreInSavegame] public int TemplateId;

        [UsedImplicitly]
        public NodeSpawnComponent()
        {
        }

        public object Instantiate()
        {
            return new NodeSpawnComponent
            {
                IsPlayerSpawn = IsPlayerSpawn,
                TemplateId = TemplateId
            };
        }
    }
}

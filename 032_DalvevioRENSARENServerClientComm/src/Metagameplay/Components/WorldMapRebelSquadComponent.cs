/*
 * Describes a world map rebel squad: display settings that the savegame skips, plus the list of
 * rebel entities, which is saved.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    public class WorldMapRebelSquadComponent : IInstantiableComponent
    {
        /// <summary>
        /// Nothing in this class checks RebelEntities against MaxRebels, which defaults to 2.
        /// </summary>
        [IgnoreInSavegame] public int MaxRebels { get; set; } = 2;
        [IgnoreInSavegame] public string DeploymentHint { get; set; }
        [IgnoreInSavegame]
        public string IconPath { get; set; }

        [IncludeInSavegame] public List<Entity> RebelEntities { get; set; } = new List<Entity>();

        [UsedImplicitly]
        public WorldMapRebelSquadComponent()
        {
        }

        public object Instantiate()
        {
            return new WorldMapRebelSquadComponent
            {
                MaxRebels = MaxRebels,
                RebelEntities = RebelEntities != null ? RebelEntities.ToList() : null,
                DeploymentHint = DeploymentHint,
                IconPath = IconPath
            };
        }
    }
}

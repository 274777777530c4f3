using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    /// <summary>
    /// Marks an entity to be vincible for links which are longer than <see cref="Restriction"/>.
    /// That means it ignores longer than <see cref="Restriction"/>.
    /// </summary>
    public class PathfindingLinkHeightVincibleComponent : ILinkValidConditionComponent
    {
        /// <summary>
        /// Determines the height of the entity.
        /// </summary>
        [IgnoreInSavegame]
        public PathfindingLinkHeightRestriction Restriction { get; set; }

        [UsedImplicitly]
        public PathfindingLinkHeightVincibleComponent()
        {
        }

        /// <summary>
        /// Instantiate copies the Restriction reference; no new restriction object is made.
        /// </summary>
        public object Instantiate()
        {
            return new PathfindingLinkHeightVincibleComponent
            {
                Restriction = Restriction,
            };
        }

        /// <summary>
        /// The condition is made for each entity and combines that entity with this component's
        /// restriction. If Restriction has never been set, null is passed on.
        /// </summary>
        public ILinkValidCondition CreateCondition(Entity entity)
        {
            return new IsLinkHeightVincibleCondition(entity, Restriction);
        }
    }
}

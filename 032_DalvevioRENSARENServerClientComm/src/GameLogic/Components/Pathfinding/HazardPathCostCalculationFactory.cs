/*
 * Builds one hazard cost calculation per moving entity from a single cost table, and copies itself
 * when its component is instantiated. Create reads the entity's immunities at the moment of the
 * call, so immunities gained later need a new calculation.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    public class HazardPathCostCalculationFactory : IPathCostCalculationFactory
    {
        [IgnoreInSavegame] public Dictionary<DamageType, float> DamageTypeCosts { get; set; } = new Dictionary<DamageType, float>();

        [UsedImplicitly]
        public HazardPathCostCalculationFactory()
        {
        }

        /// <summary>
        /// The copy gets its own dictionary, so edits to one factory's costs do not reach the
        /// other.
        /// </summary>
        public object Instantiate()
        {
            return new HazardPathCostCalculationFactory
            {
                DamageTypeCosts = DamageTypeCosts.ToDictionary(a => a.Key, a => a.Value),
            };
        }

        public IPathCostCalculation Create(Dictionary<IntVector2D, CellFlags> additionalCellInformation, Entity entity, ICoverSystem coverSystem, IConcealmentSystem concealmentSystem)
        {
            var damageTypesWithImmunity = entity.GetComponents<InvulnerabilityComponent>().Select(a => a.DamageType);
            // The calculation receives this factory's dictionary itself, not a copy, so later
            // changes to its entries are seen by every calculation already created.
            return new HazardPathCostCalculation(damageTypesWithImmunity.ToArray())
            {
                DamageTypeCosts = DamageTypeCosts
            };
        }
    }
}

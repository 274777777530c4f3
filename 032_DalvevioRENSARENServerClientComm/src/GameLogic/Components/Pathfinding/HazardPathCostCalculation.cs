/*
 * Prices a grid cell for pathfinding by the hazards lying on it, so a route search can weigh
 * dangerous cells against detours. Costs come from a per-damage-type table that the factory fills,
 * and damage types the moving entity is immune to are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    public class HazardPathCostCalculation : IPathCostCalculation
    {
        private readonly DamageType[] mDamageTypesWithImmunity = new DamageType[0];

        public Dictionary<DamageType, float> DamageTypeCosts { get; set; } = new Dictionary<DamageType, float>();

        public HazardPathCostCalculation(DamageType[] damageTypesWithImmunity = null)
        {
            if (damageTypesWithImmunity != null)
            {
                mDamageTypesWithImmunity = damageTypesWithImmunity;
            }
        }

        /// <summary>
        /// Sums over every entity on the cell and every hazard component on it. An immune type, or
        /// a type absent from DamageTypeCosts, adds 0. Example: two fire hazards costed at 5 plus
        /// one poison hazard, with poison immunity, give 10.
        /// </summary>
        public float CalculateCost(Node parentNode, IRuntimeGridCell cell, IRuntimeGridLink link)
        {
            float cost = 0.0f;
            for (int i = 0; i < cell.Entities.Count; i++)
            {
                var components = cell.Entities[i].GetComponents<HazardComponent>();
                foreach (var component in components)
                {
                    float currentCost = 0.0f;
                    DamageType damageType = component.DamageType;
                    if (!mDamageTypesWithImmunity.Contains(damageType))
                    {
                        DamageTypeCosts.TryGetValue(damageType, out currentCost);
                    }
                    cost += currentCost;
                }
            }
            return cost;
        }
    }
}

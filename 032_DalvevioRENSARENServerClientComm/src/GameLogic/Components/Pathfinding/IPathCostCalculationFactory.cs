/*
 * Factory component that creates a path cost calculation for one entity from three inputs:
 * CellFlags per grid position, the cover system and the concealment system.
 */
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    public interface IPathCostCalculationFactory : IInstantiableComponent
    {
        IPathCostCalculation Create(Dictionary<IntVector2D, CellFlags> additionalCellInformation, Entity entity, ICoverSystem coverSystem, IConcealmentSystem concealmentSystem);
    }
}

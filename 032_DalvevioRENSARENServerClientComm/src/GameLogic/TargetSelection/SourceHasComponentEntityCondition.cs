using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
    /// <summary>
    /// Entity condition that checks if an entity has a certain component
    /// </summary>
    public class SourceHasComponentEntityCondition<T> : AnEntityCondition where T : class, IComponent
    {
        public override bool IsFulfilledBy(EntityCalculationParameters parameters)
        {
            // Checks the entity being evaluated, which here is called Source.
            return parameters.Source.HasComponent<T>();
        }
    }
}

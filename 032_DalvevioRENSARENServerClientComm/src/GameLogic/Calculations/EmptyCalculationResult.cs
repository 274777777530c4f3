/*
 * A calculation result that carries only its target entity, adding nothing to the base result.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class EmptyCalculationResult : ACalculationResult
    {
        public EmptyCalculationResult(Entity target)
            : base(target)
        {
        }
    }
}

/*
 * A calculation result that also queues further results, each paired with its target entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public interface ICalculationResultQueue : ICalculationResult
    {
        void Enqueue(Entity target, ICalculationResult calculationResult);
    }
}

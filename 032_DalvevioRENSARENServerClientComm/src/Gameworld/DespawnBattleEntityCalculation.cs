/*
 * Entity calculation that yields, for its target entity, a result that despawns the entity when
 * applied; it reads nothing from the calculation parameters.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

    public class DespawnBattleEntityCalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new DespawnBattleEntityCalculationResult(entity);
        }
    }
}

using Dalvevio.GameLogic.Calculations;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// A calculation applied once per target entity.
    /// </summary>
    public interface IEntityCalculation : ICalculation<EntityCalculationParameters>
    {
    }
}

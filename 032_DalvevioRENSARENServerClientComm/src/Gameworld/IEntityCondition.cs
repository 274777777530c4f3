using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// A condition checked per target entity of a calculation.
    /// </summary>
    public interface IEntityCondition : ICondition<EntityCalculationParameters>
    {
    }
}

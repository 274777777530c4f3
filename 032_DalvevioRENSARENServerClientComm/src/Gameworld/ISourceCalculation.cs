using Dalvevio.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// A calculation applied once for the source of an activity.
    /// </summary>
    public interface ISourceCalculation : ICalculation<ActivityParameters>, ISelectionInformationSource
    {
    }
}

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    /// <summary>
    /// Applies the resting actions of the mercenaries as the turns pass.
    /// </summary>
    public interface IMercenariesRestingActionSystem : IGameworldSystem, ITurnPhaseListener
    {
    }
}

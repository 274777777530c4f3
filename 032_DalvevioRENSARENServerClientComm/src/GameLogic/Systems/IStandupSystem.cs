using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    /// <summary>
    /// Lets entities on the ground stand up after a skill was executed.
    /// </summary>
    public interface IStandupSystem : IGameworldSystem, IEventListener<SkillWasExecutedEvent>
    {
    }
}

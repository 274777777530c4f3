/*
 * Game world system that reports whether a battle is pacified and lets an objective be marked
 * completed.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    public interface IBattleObjectivesSystem : IGameworldSystem
    {
        bool IsBattlePacified { get; }
        void SetObjectiveCompleted();
    }
}

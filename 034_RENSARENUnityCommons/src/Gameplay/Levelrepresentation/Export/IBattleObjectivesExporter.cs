/*
 * Exports battle objectives as an array of BattleObjectiveStateComponent.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IBattleObjectivesExporter {
        BattleObjectiveStateComponent[] Export();
    }
}

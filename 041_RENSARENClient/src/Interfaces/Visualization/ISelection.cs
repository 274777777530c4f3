/*
 * Manages the selection during a match: the active entity, skills, cells, target agents and spawn
 * candidates, plus ready and busy states, ending a turn and enable and disable calls. It raises
 * events when the active agent changes and when floating text should be shown.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.Core.Compability.Interfaces.Math;
using System;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Spawning;

namespace RENSAREN.Client.Interfaces.Visualization {
    public interface ISelection {
        IVisualEntity ActiveEntity { get; }
        void SetActiveAgent(IVisualEntity entity, bool isAgentControlledByPlayer);
        void InitiateSpawn(CharacterSpawnCandidates spawnCandidates);
        void SelectDefaultSkill();
        /// <summary>
        /// RuntimeSkillData is written with its namespace because that namespace is not imported
        /// here.
        /// </summary>
        void SelectSkill(ServerClientCommons.Interfaces.VisualGameworld.RuntimeSkillData skill);
        void SelectCell(IntVector2D cellPosition);
        void SelectAgent(IVisualEntity targetEntity);
        void SelectCharacter(SpawnCandidateInfo spawnCandidateInfo);
        void OnReady();
        void OnBusy();
        void EndTurn(bool forced);
        void Enable();
        void Disable();
        event Action<IVisualEntity> OnActiveAgentChanged;
        void InvokeShowFloatingText(string text);
        event EventHandler<OnFloatingTextEventArgs> OnShowFloatingText;
    }
}

/*
 * Declares a selection state one level above IActiveSelectionState. Only OnNewActiveAgent, Enable,
 * Disable, OnReady and OnBusy receive an ISelectionStateOwner through which the state can be
 * changed. The remaining members act on the state itself: selecting a skill, cell, agent or spawn
 * character, ending the turn, and starting a spawn.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface ISelectionState
    {
        void Enter(ISelection selection);

        /// <summary>
        /// The flag tells the state whether the player controls the new active agent.
        /// </summary>
        void OnNewActiveAgent(ISelectionStateOwner owner, bool newAgentIsControlledByPlayer);
        void Enable(ISelectionStateOwner owner);
        void Disable(ISelectionStateOwner owner);

        void SelectDefaultSkill();
        void SelectCharacter(SpawnCandidateInfo spawnCandidate);
        void SelectSkill(RuntimeSkillData skill);
        void SelectCell(IntVector2D cellPosition);
        void SelectAgent(IVisualEntity targetEntity);

        /// <summary>
        /// OnReady and OnBusy both receive the owner, so either one can switch states.
        /// </summary>
        void OnReady(ISelectionStateOwner stateOwner);
        void OnBusy(ISelectionStateOwner stateOwner);

        void EndTurn(bool forced);


        void SetActiveAgent(IVisualEntity activeEntity);
        void Leave();

        void InitiateSpawn(CharacterSpawnCandidates spawnCandidates);
    }
}

/*
 * Declares one state of the selection state machine during an active turn. Handlers receive the
 * IActiveSelectionStateOwner, through whose ChangeState a state can switch the owner to another
 * state. Enter and Leave bracket a state's time as the current state, and Enter also receives the
 * current selection.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IActiveSelectionState
    {
        void Enter(IActiveSelectionStateOwner stateOwner, ISelection selection);
        void SelectSkill(IActiveSelectionStateOwner stateOwner, RuntimeSkillData skill);
        void SelectCell(IActiveSelectionStateOwner stateOwner, IntVector2D cellPosition);
        void SelectAgent(IActiveSelectionStateOwner stateOwner, IVisualEntity targetEntity);
        void SelectCharacter(IActiveSelectionStateOwner stateOwner, SpawnCandidateInfo spawnCandidateInfo);
        void OnReady(IActiveSelectionStateOwner stateOwner);
        void Leave(IActiveSelectionStateOwner stateOwner);

        void InitiateSpawn(IActiveSelectionStateOwner stateOwner, RENSAREN.ServerClientCommons.Interfaces.Gameworld.CharacterSpawnCandidates spawnCandidates);
        /// <summary>
        /// EndTurn is the only member that takes no owner.
        /// </summary>
        void EndTurn(bool forced);
    }
}

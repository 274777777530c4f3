/*
 * Selection state used while the player may not act: it ignores every pick of a skill, cell, agent
 * or spawn candidate and only reports status through mission messages. On entry and on each busy
 * notification it sends an opponent-action-in-progress message, and on ready it sends a waiting
 * message naming the entity last passed to SetActiveAgent. It hands control to the state manager's
 * active selection state either when Enable is called or when a new active agent turns out to be
 * player-controlled.
 */
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Client.Mission;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Visualization.Picker
{
    using ISelection = RENSAREN.Client.Interfaces.Visualization.ISelection;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class DisabledSelection : ISelectionState
    {
        private readonly ISelectionStateManager mStateManager;
        /// <summary>
        /// Written only by SetActiveAgent and read only by OnReady; it stays null until
        /// SetActiveAgent is called, so OnReady sends nothing before then.
        /// </summary>
        private IVisualEntity mActiveEntity;

        public DisabledSelection(ISelectionStateManager stateManager)
        {
            mStateManager = stateManager;
        }

        public void Enter(ISelection selection)
        {
            MissionInstance.Messaging.SendMessage(OpponentActionInProgressMessage.Instance);
        }

        /// <summary>
        /// An agent not controlled by the player leaves this state in place and sends nothing.
        /// </summary>
        public void OnNewActiveAgent(ISelectionStateOwner owner, bool newAgentIsControlledByPlayer)
        {
            if (newAgentIsControlledByPlayer)
            {
                owner.ChangeState(mStateManager.ActiveSelection);
            }
        }

        /// <summary>
        /// Unlike OnNewActiveAgent, this switches to the active state without checking who controls
        /// the agent.
        /// </summary>
        public void Enable(ISelectionStateOwner owner)
        {
            owner.ChangeState(mStateManager.ActiveSelection);
        }

        public void Disable(ISelectionStateOwner owner)
        {
            
        }

        public void SelectDefaultSkill()
        {

        }

        public void SelectCharacter(SpawnCandidateInfo spawnCandidate)
        {
        }

        public void SelectSkill(RuntimeSkillData skill)
        {
        }

        public void SelectCell(IntVector2D cellPosition)
        {
        }

        public void SelectAgent(IVisualEntity targetEntity)
        {
        }

        public void OnBusy(ISelectionStateOwner stateOwner)
        {
            MissionInstance.Messaging.SendMessage(OpponentActionInProgressMessage.Instance);
        }

        public void OnReady(ISelectionStateOwner stateOwner)
        {
            if (mActiveEntity != null)
            {
                MissionInstance.Messaging.SendMessage(new WaitingForOpponentMessage(mActiveEntity));
            }
        }

        /// <summary>
        /// Nothing is ended here; either call only produces a log entry, an error when forced and a
        /// warning otherwise.
        /// </summary>
        public void EndTurn(bool forced)
        {
            if (forced)
            {
                Logger.Error("DisabledSelection.EndTurn(): Got a forced disconnect call in Disabled State!");
            }
            else
            {
                Logger.Warning("DisabledSelection.EndTurn(): Non forced EndTurn in Disabled State. Something is wrong.");
            }
        }

        public void SetActiveAgent(IVisualEntity activeEntity)
        {
            mActiveEntity = activeEntity;
        }

        public void Leave()
        {
            
        }

        public void InitiateSpawn(CharacterSpawnCandidates spawnCandidates)
        {
        }
    }
}

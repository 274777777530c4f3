/*
 * Selection state that applies while the player controls the current agent, delegating input to a
 * nested active-selection state machine. SelectSkill, SelectCell, SelectAgent and the other inputs
 * go to the current nested state, which may replace itself through ChangeState. The outer owner is
 * switched to the disabled selection when the agent has no actions left, when control passes to a
 * non-player agent, or on Disable. SetActiveAgent must update the factory so that nested states
 * built afterwards target the new agent.
 */
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Client.Interfaces.Visualization.Spawning;

namespace RENSAREN.Client.Visualization.Picker
{
    using IMissionInstance = RENSAREN.Client.Interfaces.Mission.IMissionInstance;
    using ISelection = RENSAREN.Client.Interfaces.Visualization.ISelection;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class ActiveSelection : ISelectionState, IActiveSelectionStateOwner
    {
        private readonly ISelectionStateManager mStateManager;
        private readonly IActiveSelectionStateFactory mSelectionStateFactory;
        private readonly IMissionInstance mMissionInstance;

        private IActiveSelectionState mCurrentState;
        /// <summary>
        /// Placeholder entity, so the first SetActiveAgent can deactivate a previous entity and
        /// OnReady can read an action scope before any real agent is set.
        /// </summary>
        private IVisualEntity mActiveEntity = new FakeVisualEntity(null) {ActionScope = new ActionScope(1, 1, 0)};
        private ISelection mSelection;

        public ActiveSelection(ISelectionStateManager stateManager, IActiveSelectionStateFactory selectionStateFactory, IMissionInstance missionInstance)
        {
            mStateManager = stateManager;
            mSelectionStateFactory = selectionStateFactory;
            mMissionInstance = missionInstance;

            // Built before any SetActiveAgent call, so this first state gets whatever entity the
            // factory holds at this point.
            mCurrentState = mSelectionStateFactory.CreateStandardSkillSelectionState();
        }

        #region Implementation of ISelectionState

        public void OnReady(ISelectionStateOwner stateOwner)
        {
            mCurrentState.OnReady(this);

            // Checked after the nested state has handled OnReady. With no actions left, the outer
            // owner moves to the disabled selection.
            if (mActiveEntity.ActionScope.AreAnyActionsLeft == false)
                stateOwner.ChangeState(mStateManager.DisabledSelection);
        }

        public void OnBusy(ISelectionStateOwner stateOwner)
        {
            // Not needed.
        }

        public void EndTurn(bool forced)
        {
            mCurrentState.EndTurn(forced);
        }

        public void SetActiveAgent(IVisualEntity activeEntity)
        {
            // The factory is updated first. The nested state already running keeps the entity it
            // was created with until a new state is made.
            mSelectionStateFactory.SetActiveAgent(activeEntity);
            
            mActiveEntity.SetActive(false);
            mActiveEntity = activeEntity;
            mActiveEntity.SetActive(true);
        }

        public void Enter(ISelection selection)
        {
            if (selection == null)
            {
                throw new System.InvalidOperationException("Selection may never be null.");
            }

            // Kept so ChangeState can enter each replacement state with the same selection. Until
            // Enter runs it is null.
            mSelection = selection;
            mCurrentState.Enter(this, selection);

            // Announced after the nested state has entered, through the static MissionInstance
            // messaging.
            MissionInstance.Messaging.SendMessage(new ActiveAgentMessage(mActiveEntity));
        }

        public void Leave()
        {
            mCurrentState.Leave(this);
        }

        public void OnNewActiveAgent(ISelectionStateOwner owner, bool newAgentIsControlledByPlayer)
        {
            if (!newAgentIsControlledByPlayer)
            {
                owner.ChangeState(mStateManager.DisabledSelection);
            }
        }

        public void Enable(ISelectionStateOwner owner)
        {
            // Nothing special to do when activating.
        }

        public void Disable(ISelectionStateOwner owner)
        {
            // Switch to the disabled selection state.
            owner.ChangeState(mStateManager.DisabledSelection);
        }

        public void InitiateSpawn(CharacterSpawnCandidates spawnCandidates)
        {
            mCurrentState.InitiateSpawn(this, spawnCandidates);
        }

        #endregion

        public void SelectDefaultSkill()
        {
            // Passes null as the skill. The factory's CreateSkillNoAgentSelectionState maps a null
            // skill to the standard skill selection state.
            mCurrentState.SelectSkill(this, null);
        }

        public void SelectCharacter(SpawnCandidateInfo spawnCandidate)
        {
            mCurrentState.SelectCharacter(this, spawnCandidate);
        }

        public void SelectSkill(RuntimeSkillData skill)
        {
            mCurrentState.SelectSkill(this, skill);
        }

        public void SelectCell(IntVector2D cellPosition)
        {
            mCurrentState.SelectCell(this, cellPosition);
        }

        public void SelectAgent(IVisualEntity targetEntity)
        {
            mCurrentState.SelectAgent(this, targetEntity);
        }

        /// <summary>
        /// Explicit implementation, so only code holding this object as IActiveSelectionStateOwner,
        /// such as the nested states, can swap states. The old state leaves before the new one
        /// enters.
        /// </summary>
        void IActiveSelectionStateOwner.ChangeState(IActiveSelectionState newState)
        {
            mCurrentState.Leave(this);
            mCurrentState = newState;
            mCurrentState.Enter(this, mSelection);
        }
    }
}

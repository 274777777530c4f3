/*
 * Forwards each selection command to the current selection state, which starts as the state
 * manager's disabled selection and is swapped through ChangeState. It also holds the active
 * entity, raising OnActiveAgentChanged only when that entity really changes. It raises
 * OnShowFloatingText for text that the states ask it to show. EndTurn is the one command checked
 * here before forwarding: the active entity's scripted verifier can veto it.
 */
using System;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Visualization
{
    using IMissionInstance = RENSAREN.Client.Interfaces.Mission.IMissionInstance;
    public class Selection : Interfaces.Visualization.ISelection, ISelectionStateOwner
    {
        private event Action<Interfaces.Visualization.Agents.IVisualEntity> mOnActiveAgentChanged;
        private readonly ISelectionStateManager mSelectionStateManager;
        private Interfaces.Visualization.Agents.IVisualEntity mActiveEntity;
        private EventHandler<OnFloatingTextEventArgs> mOnShowFloatingTextDelegate;

        /// <summary>
        /// Builds a Selection whose state manager is made from the mission instance, action
        /// verificator and AoE anchor controller.
        /// </summary>
        public static Interfaces.Visualization.ISelection CreateSelection(IMissionInstance missionInstance, IActionVerificator actionVerificator, IAreaOfEffectAnchorController aoeController)
        {
            return new Selection(new SelectionStateManager(missionInstance, actionVerificator, aoeController));
        }

        public void InvokeShowFloatingText(string text)
        {
            // With no subscribers the delegate is null, so the text is dropped instead of being
            // raised.
            if (mOnShowFloatingTextDelegate != null)
                mOnShowFloatingTextDelegate(this, new OnFloatingTextEventArgs(text));
        }

        #region Interfaces.Visualization.ISelection Members

        public event EventHandler<OnFloatingTextEventArgs> OnShowFloatingText
        {
            // Subscriptions are stored in the private delegate so that InvokeShowFloatingText can
            // raise it directly.
            add { mOnShowFloatingTextDelegate += value; }
            remove { mOnShowFloatingTextDelegate -= value; }
        }

        public event Action<Interfaces.Visualization.Agents.IVisualEntity> OnActiveAgentChanged
        {
            add { mOnActiveAgentChanged += value; }
            remove { mOnActiveAgentChanged -= value; }
        }

        #endregion

        public Selection(ISelectionStateManager selectionStateManager)
        {
            mSelectionStateManager = selectionStateManager;
            // Every command before the first ChangeState goes to the disabled selection.
            CurrentSelectionState = mSelectionStateManager.DisabledSelection;
        }

        public ISelectionState CurrentSelectionState { get; private set; }

        public Interfaces.Visualization.Agents.IVisualEntity ActiveEntity
        {
            get { return mActiveEntity; }
            private set
            {
                // Equals guards repeats: setting the same entity twice raises OnActiveAgentChanged
                // once, and setting null after an entity raises it with null.
                if (Equals(mActiveEntity, value))
                    return;

                mActiveEntity = value;
                if (mOnActiveAgentChanged != null)
                    mOnActiveAgentChanged(value);
            }
        }

        #region Interfaces.Visualization.ISelection Members

        /// <summary>
        /// Order matters: the property update fires the change event, then the state manager learns
        /// the new agent, and then the current state is told, along with whether the player
        /// controls it.
        /// </summary>
        public void SetActiveAgent(Interfaces.Visualization.Agents.IVisualEntity entity, bool isAgentControlledByPlayer)
        {
            ActiveEntity = entity;
            mSelectionStateManager.SetActiveAgent(entity);
            CurrentSelectionState.OnNewActiveAgent(this, isAgentControlledByPlayer);
        }

        public void InitiateSpawn(CharacterSpawnCandidates spawnCandidates)
        {
            CurrentSelectionState.InitiateSpawn(spawnCandidates);
        }

        public void SelectCharacter(SpawnCandidateInfo spawnCandidateInfo)
        {
            CurrentSelectionState.SelectCharacter(spawnCandidateInfo);
        }

        public void OnReady()
        {
            CurrentSelectionState.OnReady(this);
        }

        public void OnBusy()
        {
            CurrentSelectionState.OnBusy(this);
        }

        public void EndTurn(bool forced)
        {
            // verify ending turn
            if (mActiveEntity != null)
            {
                // With no active entity the check is skipped and the turn end goes straight to the
                // state; a veto is only logged as a warning.
                var ended = mActiveEntity.ScriptedActionVerificator.VerifyEndTurn();
                if (!ended.Value)
                {
                    Logger.Warning(ended.Reason);
                    return;
                }
            }

            CurrentSelectionState.EndTurn(forced);
        }

        public void Enable()
        {
            CurrentSelectionState.Enable(this);
        }

        public void Disable()
        {
            CurrentSelectionState.Disable(this);
        }

        public void SelectDefaultSkill()
        {
            CurrentSelectionState.SelectDefaultSkill();
        }

        public void SelectSkill(RuntimeSkillData skill)
        {
            CurrentSelectionState.SelectSkill(skill);
        }

        public void SelectCell(IntVector2D cellPosition)
        {
            CurrentSelectionState.SelectCell(cellPosition);
        }

        public void SelectAgent(Interfaces.Visualization.Agents.IVisualEntity targetEntity)
        {
            CurrentSelectionState.SelectAgent(targetEntity);
        }

        #endregion

        #region ISelectionStateOwner Members

        /// <summary>
        /// The old state leaves before the swap and the new one enters after it, so while Enter
        /// runs, CurrentSelectionState already reports the new state.
        /// </summary>
        void ISelectionStateOwner.ChangeState(ISelectionState newState)
        {
            CurrentSelectionState.Leave();
            CurrentSelectionState = newState;
            CurrentSelectionState.Enter(this);
        }

        #endregion
    }
}

/*
 * Default active selection state for the active entity: a cell pick is a move request, an agent
 * pick is a use of the entity's default skill on that agent, and a skill pick switches to
 * selecting a target for that skill. Move and default-skill picks pass two checks in order, first
 * the entity's scripted verificator and then the general action verificator, and only when both
 * pass does the state switch to the matching in-progress state. Spawn requests switch to spawn
 * candidate selection, and ending the turn is passed to the mission unchanged.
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
    using IMissionInstance = RENSAREN.Client.Interfaces.Mission.IMissionInstance;
    using ISelection = RENSAREN.Client.Interfaces.Visualization.ISelection;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class StandardSkillSelectionState : IActiveSelectionState
    {
        private readonly IActiveSelectionStateFactory mStateFactory;
        private readonly IMissionInstance mMissionInstance;
        private readonly IVisualEntity mActiveEntity;
        private readonly IActionVerificator mActionVerificator;

        /// <summary>
        /// Set only in Enter and used to show the scripted refusal text, so Enter must run before
        /// any pick reaches a scripted check.
        /// </summary>
        private ISelection mSelection;

        public StandardSkillSelectionState(IActiveSelectionStateFactory stateFactory, IMissionInstance missionInstance, IVisualEntity activeEntity, IActionVerificator actionVerificator)
        {
            mStateFactory = stateFactory;
            mMissionInstance = missionInstance;
            mActiveEntity = activeEntity;
            mActionVerificator = actionVerificator;
        }

        public void Enter(IActiveSelectionStateOwner stateOwner, ISelection selection)
        {
            mSelection = selection;
            MissionInstance.Messaging.SendMessage(new EnterStandardSkillMessage(mActiveEntity));
        }

        public void SelectSkill(IActiveSelectionStateOwner stateOwner, RuntimeSkillData skill)
        {
            // No verification happens here; the skill is passed unchecked to the skill no-agent
            // selection state.
            stateOwner.ChangeState(mStateFactory.CreateSkillNoAgentSelectionState(skill));
        }

        public void SelectCell(IActiveSelectionStateOwner stateOwner, IntVector2D cellPosition)
        {
            // A null active entity logs an error and drops the pick instead of throwing.
            if (mActiveEntity == null)
            {
                Logger.Error("StandardSkillSelectionState.SelectCell(): Tried to select cell before active entity was set. If I don't spam, ignore me.");
                return;
            }

            ScriptedActionVerificationResult scriptedVerificationResult = mActiveEntity.ScriptedActionVerificator.VerifyMovement(cellPosition);
            // A scripted refusal is shown as floating text with its reason, and the general check
            // is not run.
            if (!scriptedVerificationResult.Value)
            {
                mSelection.InvokeShowFloatingText(scriptedVerificationResult.Reason);
                return;
            }            

            ActionVerificationResult verificationResult = mActionVerificator.VerifyMovement(mActiveEntity, cellPosition);
            // A general verification failure ends the pick without any feedback and leaves this
            // state active.
            if (!verificationResult.Value)
            {
                return;
            }
            stateOwner.ChangeState(mStateFactory.CreateMovementInProgressSelectionState(cellPosition));
        }

        public void SelectAgent(IActiveSelectionStateOwner stateOwner, IVisualEntity targetEntity)
        {
            if (mActiveEntity == null)
            {
                Logger.Error("StandardSkillSelectionState.SelectAgent(): Tried to select agent before active entity was set. If I don't spam, ignore me.");
                return;
            }

            // The scripted check identifies the target and skill by id, while the general
            // verificator in the next step takes the entity and skill objects.
            ScriptedActionVerificationResult scriptedVerificationResult = mActiveEntity.ScriptedActionVerificator.VerifyStandardSkill(targetEntity.ID, mActiveEntity.DefaultSkill.Id);
            if (!scriptedVerificationResult.Value)
            {
                mSelection.InvokeShowFloatingText(scriptedVerificationResult.Reason);
                return;
            }
            
            ActionVerificationResult verificationResult = mActionVerificator.VerifyStandardSkill(mActiveEntity, targetEntity, mActiveEntity.DefaultSkill);
            if (!verificationResult.Value)
            {
                return;
            }

            stateOwner.ChangeState(mStateFactory.CreateStandardSkillInProgressSelectionState(targetEntity, mActiveEntity.DefaultSkill));
        }

        public void SelectCharacter(IActiveSelectionStateOwner stateOwner, SpawnCandidateInfo spawnCandidateInfo)
        {
            
        }

        public void OnReady(IActiveSelectionStateOwner stateOwner)
        {
            
        }

        public void Leave(IActiveSelectionStateOwner stateOwner)
        {
            
        }

        public void InitiateSpawn(IActiveSelectionStateOwner stateOwner, CharacterSpawnCandidates spawnCandidates)
        {
            stateOwner.ChangeState(mStateFactory.CreateSpawnCandidateSelectionState(spawnCandidates));
        }

        /// <summary>
        /// Forced or not, the end of turn goes straight to the mission, unlike in the moving and
        /// disabled states.
        /// </summary>
        public void EndTurn(bool forced)
        {
            mMissionInstance.EndTurn(forced);
        }
    }
}

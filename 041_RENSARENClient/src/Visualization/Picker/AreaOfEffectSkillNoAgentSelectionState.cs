/*
 * Handles player input while an area-of-effect skill is chosen for the active entity but not yet
 * performed. Enter stores the selection and has the AoE anchor controller select the skill, and
 * Leave deselects it again. Cell and agent picks pass two checks: first the entity's scripted
 * verifier, then the action verificator with the controller's current anchor position. Only when
 * both succeed does the owner switch to an in-progress state for the skill at that anchor.
 * Choosing another skill or starting a spawn also switches state through the factory, while ending
 * the turn goes straight to the mission instance.
 */
using System;

using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Visualization.Picker
{
    using IMissionInstance = RENSAREN.Client.Interfaces.Mission.IMissionInstance;
    using ISelection = RENSAREN.Client.Interfaces.Visualization.ISelection;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class AreaOfEffectSkillNoAgentSelectionState : IActiveSelectionState
    {
        private readonly IActiveSelectionStateFactory mSelectionStateFactory;
        private readonly IMissionInstance mMissionInstance;
        private readonly IVisualEntity mActiveEntity;

        private readonly IActionVerificator mActionVerificator;
        private readonly IAreaOfEffectAnchorController mAoeController;
        private readonly RuntimeSkillData mSkill;
        /// <summary>
        /// Set in Enter; SelectCell and SelectAgent use it to show the reason for a failed scripted
        /// check, so Enter must run before either of them.
        /// </summary>
        private ISelection mSelection;

        public AreaOfEffectSkillNoAgentSelectionState(
            IActiveSelectionStateFactory selectionStateFactory,
            IMissionInstance missionInstance,
            IActionVerificator actionVerificator,
            IAreaOfEffectAnchorController aoeController,
            IVisualEntity activeEntity,
            RuntimeSkillData skill)
        {
            mSelectionStateFactory = selectionStateFactory;
            mMissionInstance = missionInstance;
            mActiveEntity = activeEntity;
            mActionVerificator = actionVerificator;
            mAoeController = aoeController;
            mSkill = skill;
        }

        #region IActiveSelectionState Members

        public void Enter(IActiveSelectionStateOwner stateOwner, ISelection selection)
        {
            // Rejecting null here keeps mSelection usable for the floating-text calls in
            // SelectCell and SelectAgent.
            if (selection == null)
                throw new InvalidOperationException("Selection may never be null.");

            mSelection = selection;

            mAoeController.SelectSkill(mActiveEntity, mSkill);
        }

        public void SelectSkill(IActiveSelectionStateOwner stateOwner, RuntimeSkillData skill)
        {
            // Picking a skill, even the same one, replaces this state with a skill-without-agent
            // state built for that skill; this state's own skill is not reused.
            stateOwner.ChangeState(mSelectionStateFactory.CreateSkillNoAgentSelectionState(skill));
        }

        public void SelectCell(IActiveSelectionStateOwner stateOwner, IntVector2D cellPosition)
        {
            // The entity's scripted verifier checks the cell first; a failure shows its reason as
            // floating text and keeps this state active.
            var result = mActiveEntity.ScriptedActionVerificator.VerifyAreaOfEffectSkillPosition(cellPosition, mSkill.Id);
            if (!result.Value)
            {
                mSelection.InvokeShowFloatingText(result.Reason);
                return;
            }

            //check, if skill can be activated on this location
            var verificationResult = mActionVerificator.VerifyAreaOfEffectSkill(mActiveEntity, cellPosition, mAoeController.AnchorPosition, mSkill);
            // A failed second check returns without text or log, leaving the state unchanged.
            if (!verificationResult.Value) return;

            // assuming it is performable, wait for completion
            stateOwner.ChangeState(mSelectionStateFactory.CreateAreaOfEffectSkillInProgressSelectionState(mSkill, mAoeController.AnchorPosition));
        }

        public void SelectAgent(IActiveSelectionStateOwner stateOwner, IVisualEntity targetEntity)
        {
            // Same two-step check as SelectCell, but keyed on the target's ID; only here does a
            // failed action verification also log an error.
            var result = mActiveEntity.ScriptedActionVerificator.VerifyAreaOfEffectSkill(targetEntity.ID, mSkill.Id);
            if (!result.Value)
            {
                mSelection.InvokeShowFloatingText(result.Reason);
                return;
            }

            var verificationResult = mActionVerificator.VerifyAreaOfEffectSkill(mActiveEntity, targetEntity, mAoeController.AnchorPosition, mSkill);
            if (!verificationResult.Value)
            {
                Logger.Error("AreaOfEffectSkillNoAgentSelectionState.SelectAgent(): Result is false!");
                return;
            }

            // The in-progress state gets the anchor position, not the target entity, so the target
            // only matters for the checks above.
            stateOwner.ChangeState(mSelectionStateFactory.CreateAreaOfEffectSkillInProgressSelectionState(mSkill, mAoeController.AnchorPosition));
        }

        public void SelectCharacter(IActiveSelectionStateOwner stateOwner, SpawnCandidateInfo spawnCandidateInfo)
        {
            // nothing to do as selecting a different spawn does not influence an skill selection in progress
        }

        public void OnReady(IActiveSelectionStateOwner stateOwner)
        {
            // Readiness is not handled in this state, so it is only logged and the state stays as
            // it is.
            Logger.Error("Received OnReady in SkillNoAgentSelectionState.");
        }

        public void Leave(IActiveSelectionStateOwner stateOwner)
        {
            // Undoes the SelectSkill call made in Enter.
            mAoeController.DeselectSkill();
        }

        public void InitiateSpawn(IActiveSelectionStateOwner stateOwner, CharacterSpawnCandidates spawnCandidates)
        {
            stateOwner.ChangeState(mSelectionStateFactory.CreateSpawnCandidateSelectionState(spawnCandidates));
        }

        public void EndTurn(bool forced)
        {
            // The turn ends without any verification here and without changing state.
            mMissionInstance.EndTurn(forced);
        }

        #endregion
    }
}

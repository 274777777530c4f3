/*
 * Waits for the player to pick a target for a skill. Targeting covers both cells and agents. Each
 * pick passes two checks. The first is the active entity's ScriptedActionVerificator, and a
 * failure there shows its reason as floating text. The second is the general IActionVerificator,
 * and a failure there is silent. When a pick passes both checks, the state switches to the
 * in-progress state, and that state's Enter activates the skill. Enter stores the selection, which
 * both pick methods use for feedback, so Enter must run first. This state neither disables nor
 * re-enables input.
 */
using System;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Client.Mission;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Client.Interfaces.Visualization;

namespace RENSAREN.Client.Visualization.Picker
{
    using IMissionInstance = RENSAREN.Client.Interfaces.Mission.IMissionInstance;
    using ISelection = RENSAREN.Client.Interfaces.Visualization.ISelection;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class StandardSkillNoAgentSelectionState : IActiveSelectionState
    {
        private readonly IActiveSelectionStateFactory mFactory;
        private readonly IMissionInstance mMissionInstance;
        private readonly IVisualEntity mActiveEntity;
        private readonly IActionVerificator mActionVerificator;
        private readonly RuntimeSkillData mSkill;
        private ISelection mSelection;

        public StandardSkillNoAgentSelectionState(IActiveSelectionStateFactory factory, IMissionInstance missionInstance, IVisualEntity activeEntity, IActionVerificator actionVerificator, RuntimeSkillData skill)
        {
            mFactory = factory;
            mMissionInstance = missionInstance;
            mActiveEntity = activeEntity;
            mActionVerificator = actionVerificator;
            mSkill = skill;
        }

        public void Enter(IActiveSelectionStateOwner stateOwner, ISelection selection)
        {
            // A null selection is rejected here, because SelectCell and SelectAgent would
            // otherwise fail on their first scripted rejection.
            if (selection == null) throw new InvalidOperationException("Selection may never be null.");
            mSelection = selection;
            MissionInstance.Messaging.SendMessage(new EnterStandardSkillNoAgentMessage(mActiveEntity, mSkill));
        }

        public void SelectSkill(IActiveSelectionStateOwner stateOwner, RuntimeSkillData skill)
        {
            // Picking another skill replaces this state with a fresh one for the new skill, rather
            // than updating this state's skill.
            stateOwner.ChangeState(mFactory.CreateSkillNoAgentSelectionState(skill));
        }

        public void SelectCell(IActiveSelectionStateOwner stateOwner, IntVector2D cellPosition)
        {
            // The scripted check runs first, so its reason text is shown even when the general
            // check would also reject the cell.
            var result = mActiveEntity.ScriptedActionVerificator.VerifyStandardSkillPosition(cellPosition, mSkill.Id);
            if (!result.Value)
            {
                // Only the cell path logs a warning on a scripted rejection; the agent path below
                // does not.
                Core.Compability.Logging.Logger.Warning(@"StandardSkillNoAgentSelectionState.SelectCell(): Move Fail Message");
                mSelection.InvokeShowFloatingText(result.Reason);
                return;
            }

            // The same active entity and skill are passed to the general verifier, and a rejection
            // here gives the player no feedback.
            if (!mActionVerificator.VerifyStandardSkill(mActiveEntity, cellPosition, mSkill).Value)
            {
                return;
            }
            stateOwner.ChangeState(mFactory.CreateStandardSkillInProgressSelectionState(cellPosition, mSkill));
        }

        public void SelectAgent(IActiveSelectionStateOwner stateOwner, IVisualEntity targetEntity)
        {
            // The target must be non-null, because its ID is read before any check is made.
            var result = mActiveEntity.ScriptedActionVerificator.VerifyStandardSkill(targetEntity.ID, mSkill.Id);
            if (!result.Value)
            {
                mSelection.InvokeShowFloatingText(result.Reason);
                return;
            }

            if (!mActionVerificator.VerifyStandardSkill(mActiveEntity, targetEntity, mSkill).Value)
            {
                return;
            }

            stateOwner.ChangeState(mFactory.CreateStandardSkillInProgressSelectionState(targetEntity, mSkill));
        }

        public void SelectCharacter(IActiveSelectionStateOwner stateOwner, SpawnCandidateInfo spawnCandidateInfo)
        {
        }

        public void OnReady(IActiveSelectionStateOwner stateOwner)
        {
            // OnReady is treated as unexpected here, because no skill is running in this state. It
            // is logged and otherwise ignored.
            Core.Compability.Logging.Logger.Error("Received OnReady in SkillNoAgentSelectionState.");
        }

        public void Leave(IActiveSelectionStateOwner stateOwner)
        {
        }

        public void InitiateSpawn(IActiveSelectionStateOwner stateOwner, CharacterSpawnCandidates spawnCandidates)
        {
            stateOwner.ChangeState(mFactory.CreateSpawnCandidateSelectionState(spawnCandidates));
        }

        /// <summary>
        /// Unlike the other states, this passes the forced flag through, so a voluntary end of turn
        /// is allowed while targeting.
        /// </summary>
        public void EndTurn(bool forced)
        {
            mMissionInstance.EndTurn(forced);
        }
    }
}

/*
 * Lets the player choose which candidate to spawn and where to place it. Enter defaults the choice
 * to the first candidate and broadcasts the candidate list. SelectCharacter replaces the current
 * choice. SelectCell checks the cell against an optional single-cell restriction and then against
 * the candidate's spawn range. If both checks pass, it switches to the spawn-in-progress state and
 * asks the mission instance to spawn the agent. Enter must run before SelectCell, because
 * SelectCell shows feedback through the selection stored there.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Visualization.Picker
{
    using IMissionInstance = RENSAREN.Client.Interfaces.Mission.IMissionInstance;
    using ISelection = RENSAREN.Client.Interfaces.Visualization.ISelection;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class SpawnInfoSelectionState : IActiveSelectionState
    {
        private readonly IActiveSelectionStateFactory mActiveSelectionStateFactory;
        private readonly IActionVerificator mActionVerificator;
        private readonly CharacterSpawnCandidates mSpawnCandidates;
        private readonly IMissionInstance mMissionInstance;
        /// <summary>
        /// This is the candidate a cell click would spawn. It is null until Enter runs, and it can
        /// become null again if SelectCharacter is given null.
        /// </summary>
        private SpawnCandidateInfo mSpawnCandidateInfo;
        private ISelection mSelection;

        public SpawnInfoSelectionState(IActiveSelectionStateFactory activeSelectionStateFactory, IActionVerificator actionVerificator, CharacterSpawnCandidates spawnCandidates, IMissionInstance missionInstance)
        {
            mActiveSelectionStateFactory = activeSelectionStateFactory;
            mActionVerificator = actionVerificator;
            mSpawnCandidates = spawnCandidates;
            mMissionInstance = missionInstance;
        }

        public void Enter(IActiveSelectionStateOwner stateOwner, ISelection selection)
        {
            // The selection is stored for SelectCell's floating text, so a null selection would
            // only fail later, at the first restricted click.
            if (selection == null) throw new InvalidOperationException("Selection may never be null.");
            mSelection = selection;
            // First() throws InvalidOperationException if the candidate collection is empty, so
            // this state needs at least one candidate.
            mSpawnCandidateInfo = mSpawnCandidates.First().ToSpawnCandidateInfo();
            MissionInstance.Messaging.SendMessage(new EnterSpawnInfoSelectionMessage(mSpawnCandidates, mSpawnCandidateInfo));
        }

        public void SelectSkill(IActiveSelectionStateOwner stateOwner, RuntimeSkillData skill)
        {
            // Choosing a skill abandons spawning entirely. The new state's owner then calls Leave
            // here, which sends the leave message.
            stateOwner.ChangeState(mActiveSelectionStateFactory.CreateSkillNoAgentSelectionState(skill));
        }

        public void SelectCell(IActiveSelectionStateOwner stateOwner, IntVector2D cellPosition)
        {
            if (mSpawnCandidateInfo == null) return;

            // The restriction only applies when IsSet is true. For example, with the restricted
            // cell at (5,5), a click on (3,4) shows the translated fail message and spawns
            // nothing, while a click on (5,5) falls through to the range check.
            if (mSpawnCandidateInfo.SpawnRestriction.IsSet && !cellPosition.Equals(mSpawnCandidateInfo.SpawnRestriction.RestrictedCell))
            {
                mSelection.InvokeShowFloatingText(LocalizationManager.Instance.TranslateText(mSpawnCandidateInfo.SpawnRestriction.FailMessage));
                return;
            }

            // Unlike the restriction failure, a cell outside the spawn range is rejected silently,
            // with no floating text.
            var isPositionInSpawnRange = mActionVerificator.VerifySpawn(mSpawnCandidateInfo.SpawnPositionRange, cellPosition).Value;
            if (!isPositionInSpawnRange) return;
            // The state change is requested before the spawn call, so the in-progress state is
            // installed by the time the spawn request is sent.
            stateOwner.ChangeState(mActiveSelectionStateFactory.CreateSpawnInProgressSelectionState(mSpawnCandidateInfo.AgentTemplateId, cellPosition));
            mMissionInstance.SpawnAgent(mSpawnCandidateInfo.AgentTemplateId, cellPosition, mSpawnCandidateInfo.AgentSkinId);
        }

        public void SelectAgent(IActiveSelectionStateOwner stateOwner, IVisualEntity targetEntity)
        {
        }

        public void SelectCharacter(IActiveSelectionStateOwner stateOwner, SpawnCandidateInfo spawnCandidateInfo)
        {
            // The message goes out before the field is updated, so a listener reading back through
            // this state would still see the previous candidate.
            MissionInstance.Messaging.SendMessage(new SpawnCandidateSelectedMessage(spawnCandidateInfo));
            mSpawnCandidateInfo = spawnCandidateInfo;
        }

        public void OnReady(IActiveSelectionStateOwner stateOwner)
        {
        }

        public void InitiateSpawn(IActiveSelectionStateOwner stateOwner, CharacterSpawnCandidates spawnCandidates)
        {
        }

        public void EndTurn(bool forced)
        {
            // Only forced ends are honoured while the player is choosing a spawn.
            if (!forced) return;
            mMissionInstance.EndTurn(true);
        }

        public void Leave(IActiveSelectionStateOwner stateOwner)
        {
            MissionInstance.Messaging.SendMessage(LeaveSpawnInfoSelectionMessage.Instance);
        }
    }
}

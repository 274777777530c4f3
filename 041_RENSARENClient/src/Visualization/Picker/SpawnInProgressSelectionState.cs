/*
 * Holds the picker in a waiting state while a spawn request is outstanding. Entering it disables
 * input through the shared MissionInstance messaging channel, and leaving it enables input again.
 * While it is active, skill, cell, agent and character selections are ignored. OnReady moves to
 * standard skill selection, and InitiateSpawn jumps straight to spawn candidate selection. Ending
 * the turn is passed to the mission instance only when it is forced.
 */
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
    public class SpawnInProgressSelectionState : IActiveSelectionState
    {
        private readonly IActiveSelectionStateFactory mActiveSelectionStateFactory;
        /// <summary>
        /// Used only by EndTurn. All messaging in this state goes through the static
        /// MissionInstance accessor instead.
        /// </summary>
        private IMissionInstance mMissionInstance;

        public SpawnInProgressSelectionState(IActiveSelectionStateFactory activeSelectionStateFactory, IMissionInstance missionInstance)
        {
            mMissionInstance = missionInstance;
            mActiveSelectionStateFactory = activeSelectionStateFactory;
        }

        public void Enter(IActiveSelectionStateOwner stateOwner, ISelection selection)
        {
            // Paired with the re-enable in Leave. Every path out of this state goes through the
            // owner's ChangeState, so the flag should be restored there.
            MissionInstance.Messaging.SendMessage(new InputEnabledMessage(false));
        }

        public void SelectSkill(IActiveSelectionStateOwner stateOwner, RuntimeSkillData skill)
        {
        }

        public void SelectCell(IActiveSelectionStateOwner stateOwner, IntVector2D cellPosition)
        {
        }

        public void SelectAgent(IActiveSelectionStateOwner stateOwner, IVisualEntity targetEntity)
        {
        }

        public void SelectCharacter(IActiveSelectionStateOwner stateOwner, SpawnCandidateInfo spawnCandidateInfo)
        {
        }

        /// <summary>
        /// OnReady signals that the pending spawn has finished, so control returns to normal skill
        /// picking.
        /// </summary>
        public void OnReady(IActiveSelectionStateOwner stateOwner)
        {
            stateOwner.ChangeState(mActiveSelectionStateFactory.CreateStandardSkillSelectionState());
        }

        public void Leave(IActiveSelectionStateOwner stateOwner)
        {
            MissionInstance.Messaging.SendMessage(new InputEnabledMessage(true));
        }

        public void InitiateSpawn(IActiveSelectionStateOwner stateOwner, CharacterSpawnCandidates spawnCandidates)
        {
            stateOwner.ChangeState(mActiveSelectionStateFactory.CreateSpawnCandidateSelectionState(spawnCandidates));
        }

        /// <summary>
        /// A non-forced end-turn request is dropped here, so the player cannot end the turn
        /// mid-spawn by choice.
        /// </summary>
        public void EndTurn(bool forced)
        {
            if (forced) mMissionInstance.EndTurn(true);
        }
    }
}

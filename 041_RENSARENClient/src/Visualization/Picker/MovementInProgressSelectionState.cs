/*
 * Active selection state for the time a move is carried out: entering it asks the mission to move
 * the active entity along a path to the chosen cell, announces the movement and disables input,
 * and leaving it enables input again. Skill, cell, agent and character picks are ignored
 * meanwhile. Readiness returns control to standard skill selection, and a spawn request switches
 * to spawn candidate selection.
 */
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Client.Mission;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Visualization.Picker
{
    using IMissionInstance = RENSAREN.Client.Interfaces.Mission.IMissionInstance;
    using ISelection = RENSAREN.Client.Interfaces.Visualization.ISelection;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class MovementInProgressSelectionState : IActiveSelectionState
    {
        private readonly IActiveSelectionStateFactory mStateFactory;
        private readonly IMissionInstance mMissionInstance;
        private readonly IVisualEntity mActiveEntity;
        /// <summary>
        /// The target cell is fixed at construction; FollowPath in Enter always uses it.
        /// </summary>
        private readonly IntVector2D mCellPosition;

        public MovementInProgressSelectionState(IActiveSelectionStateFactory stateFactory, IMissionInstance missionInstance, IVisualEntity activeEntity, IntVector2D cellPosition)
        {
            mStateFactory = stateFactory;
            mMissionInstance = missionInstance;
            mActiveEntity = activeEntity;
            mCellPosition = cellPosition;
        }

        public void Enter(IActiveSelectionStateOwner stateOwner, ISelection selection)
        {
            mMissionInstance.FollowPath(mActiveEntity.ID, mCellPosition);
            MissionInstance.Messaging.SendMessage(MovementInProgressMessage.Instance);
            // Input stays disabled until Leave sends the matching enable message.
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
        /// Readiness is treated as the end of the move and switches back to standard skill
        /// selection.
        /// </summary>
        public void OnReady(IActiveSelectionStateOwner stateOwner)
        {
            stateOwner.ChangeState(mStateFactory.CreateStandardSkillSelectionState());
        }

        public void Leave(IActiveSelectionStateOwner stateOwner)
        {
            MissionInstance.Messaging.SendMessage(new InputEnabledMessage(true));
        }

        public void InitiateSpawn(IActiveSelectionStateOwner stateOwner, CharacterSpawnCandidates spawnCandidates)
        {
            stateOwner.ChangeState(mStateFactory.CreateSpawnCandidateSelectionState(spawnCandidates));
        }

        /// <summary>
        /// An unforced end of turn is ignored while moving; only a forced one is passed on to the
        /// mission.
        /// </summary>
        public void EndTurn(bool forced)
        {
            if (forced)
            {
                mMissionInstance.EndTurn(true);
            }
        }      
    }
}

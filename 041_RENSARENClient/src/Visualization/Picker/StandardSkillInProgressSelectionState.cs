/*
 * Fires a chosen skill and then waits for it to finish. The two public constructors pick the
 * target kind. An entity target stores the position (-1,-1) to mean "no position", and a position
 * target stores a null entity. Enter sends the matching activation request to the mission
 * instance, announces that a skill is in progress and disables input. Leave enables input again.
 * OnReady returns to standard skill selection, and InitiateSpawn goes to spawn candidate
 * selection. All other input is ignored until then.
 */
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Visualization.Picker
{
    using IMissionInstance = RENSAREN.Client.Interfaces.Mission.IMissionInstance;
    using ISelection = RENSAREN.Client.Interfaces.Visualization.ISelection;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class StandardSkillInProgressSelectionState : IActiveSelectionState
    {
        private readonly IActiveSelectionStateFactory mStateFactory;
        private readonly IMissionInstance mMissionInstance;

        public StandardSkillInProgressSelectionState(IActiveSelectionStateFactory stateFactory, IMissionInstance missionInstance, IVisualEntity activeEntity, RuntimeSkillData skill, IVisualEntity targetEntity)
            : this(stateFactory, missionInstance, activeEntity, skill, targetEntity, new IntVector2D(-1, -1))
        {
        }

        public StandardSkillInProgressSelectionState(IActiveSelectionStateFactory stateFactory, IMissionInstance missionInstance, IVisualEntity activeEntity, RuntimeSkillData skill, IntVector2D targetPosition)
            : this(stateFactory, missionInstance, activeEntity, skill, null, targetPosition)
        {
        }

        private StandardSkillInProgressSelectionState(IActiveSelectionStateFactory stateFactory, IMissionInstance missionInstance, IVisualEntity activeEntity, RuntimeSkillData skill, IVisualEntity targetEntity, IntVector2D targetPosition)
        {
            mStateFactory = stateFactory;
            mMissionInstance = missionInstance;
            mActiveEntity = activeEntity;
            mSkill = skill;
            mTargetEntity = targetEntity;
            mTargetPosition = targetPosition;
        }

        /// <summary>
        /// These fields are assigned only by the private constructor, and they stay fixed for the
        /// life of this state.
        /// </summary>
        private readonly IVisualEntity mActiveEntity;
        private readonly RuntimeSkillData mSkill;
        private readonly IntVector2D mTargetPosition;
        private readonly IVisualEntity mTargetEntity;

        public void Enter(IActiveSelectionStateOwner stateOwner, ISelection selection)
        {
            if(mTargetEntity != null)
                mMissionInstance.ActivateAgentTargetedActiveSkill(mSkill.Id, mActiveEntity.ID, mTargetEntity.ID);
            // Both coordinates must be non-negative to fire. For example, a target position of
            // (-1, 3) sends no activation at all, but Enter still sends the in-progress message
            // and still disables input.
            if(mTargetPosition.X >= 0 && mTargetPosition.Y >= 0)
                mMissionInstance.ActivatePositionTargetedActiveSkill(mSkill.Id, mActiveEntity.ID, mTargetPosition);

            // The in-progress message is sent after the activation request and before input is
            // disabled.
            MissionInstance.Messaging.SendMessage(SkillInProgressMessage.Instance);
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
        /// OnReady is the skill-finished signal. Without it, input would stay disabled, because
        /// only Leave re-enables it.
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
        /// Only forced end-turn requests pass while a skill is running.
        /// </summary>
        public void EndTurn(bool forced)
        {
            if (forced) mMissionInstance.EndTurn(true);
        }
    }
}

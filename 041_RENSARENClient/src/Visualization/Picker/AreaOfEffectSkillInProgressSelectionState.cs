/*
 * Selection state entered once an area-of-effect target has been chosen. On entry it asks the
 * mission instance to activate the skill at the stored target cell, then broadcasts that a skill
 * is in progress and that input is disabled. While in this state, skill, cell, agent and character
 * selections are ignored. OnReady hands the owner a new standard skill selection state, and Leave
 * re-enables input, undoing the disable sent on Enter.
 */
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
    public class AreaOfEffectSkillInProgressSelectionState : IActiveSelectionState
    {
        private readonly IActiveSelectionStateFactory mStateFactory;
        private readonly IMissionInstance mMissionInstance;
        private readonly IVisualEntity mActiveEntity;
        private readonly RuntimeSkillData mSkill;
        private readonly IntVector2D mTargetPosition;

        public AreaOfEffectSkillInProgressSelectionState(IActiveSelectionStateFactory stateFactory, IMissionInstance missionInstance, IVisualEntity activeEntity,
                                                         RuntimeSkillData skill, IntVector2D targetPosition)
        {
            mStateFactory = stateFactory;
            mMissionInstance = missionInstance;
            mActiveEntity = activeEntity;
            mSkill = skill;
            mTargetPosition = targetPosition;
        }

        public void Enter(IActiveSelectionStateOwner stateOwner, ISelection selection)
        {
            // Activation uses the values captured at construction, so each state instance is bound
            // to one skill, one caster and one target cell.
            mMissionInstance.ActivateAreaActiveSkill(mSkill.Id, mActiveEntity.ID, mTargetPosition);
            MissionInstance.Messaging.SendMessage(SkillInProgressMessage.Instance);
            // Messages go through the static MissionInstance.Messaging, not through the injected
            // mission instance.
            MissionInstance.Messaging.SendMessage(new InputEnabledMessage(false));
        }

        /// <summary>
        /// Empty handlers: selections made while the skill is running are dropped.
        /// </summary>
        public void SelectSkill(IActiveSelectionStateOwner stateOwner, RuntimeSkillData skill) { }

        public void SelectCell(IActiveSelectionStateOwner stateOwner, IntVector2D cellPosition) { }

        public void SelectAgent(IActiveSelectionStateOwner stateOwner, IVisualEntity targetEntity) { }

        public void SelectCharacter(IActiveSelectionStateOwner stateOwner, SpawnCandidateInfo spawnCandidateInfo) { }

        /// <summary>
        /// Replaces this state with a new standard skill selection state created by the factory.
        /// </summary>
        public void OnReady(IActiveSelectionStateOwner stateOwner)
        {
            stateOwner.ChangeState(mStateFactory.CreateStandardSkillSelectionState());
        }

        public void Leave(IActiveSelectionStateOwner stateOwner)
        {
            MissionInstance.Messaging.SendMessage(new InputEnabledMessage(true));
        }

        /// <summary>
        /// Spawning is still accepted while the skill is in progress, and it switches straight to
        /// spawn candidate selection.
        /// </summary>
        public void InitiateSpawn(IActiveSelectionStateOwner stateOwner, CharacterSpawnCandidates spawnCandidates)
        {
            stateOwner.ChangeState(mStateFactory.CreateSpawnCandidateSelectionState(spawnCandidates));
        }

        /// <summary>
        /// Only a forced end of turn is passed on, with true; an unforced request is ignored in
        /// this state.
        /// </summary>
        public void EndTurn(bool forced)
        {
            if (forced)
                mMissionInstance.EndTurn(true);
        }
    }
}

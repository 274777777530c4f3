/*
 * Builds the nested selection states used by ActiveSelection, passing each one the verificator,
 * mission instance, area-of-effect controller and active agent it needs. The active agent sits in
 * a mutable field set by SetActiveAgent and is read when each state is created. A state therefore
 * captures whichever agent was current at that moment. CreateSkillNoAgentSelectionState picks the
 * state for a chosen skill, while the other methods map one to one onto a state type.
 */
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Visualization.Picker
{
    using IMissionInstance = RENSAREN.Client.Interfaces.Mission.IMissionInstance;
    using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
    public class ActiveSelectionStateFactory : IActiveSelectionStateFactory
    {
        private readonly IActionVerificator mActionVerificator;
        private readonly IMissionInstance mMissionInstance;
        private readonly IAreaOfEffectAnchorController mAoeController;

        /// <summary>
        /// Null until SetActiveAgent runs, so states created before that receive a null entity.
        /// </summary>
        private IVisualEntity mVisualEntity;

        public ActiveSelectionStateFactory(IActionVerificator actionVerificator, IMissionInstance missionInstance, IAreaOfEffectAnchorController aoeController)
        {
            mActionVerificator = actionVerificator;
            mMissionInstance = missionInstance;
            mAoeController = aoeController;
        }

        public void SetActiveAgent(IVisualEntity entity)
        {
            mVisualEntity = entity;
        }

        public IActiveSelectionState CreateDefaultState()
        {
            return CreateStandardSkillSelectionState();
        }

        public IActiveSelectionState CreateStandardSkillSelectionState()
        {
            return new StandardSkillSelectionState(this, mMissionInstance, mVisualEntity, mActionVerificator);
        }

        public IActiveSelectionState CreateMovementInProgressSelectionState(IntVector2D cellPosition)
        {
            return new MovementInProgressSelectionState(this, mMissionInstance, mVisualEntity, cellPosition);
        }

        public IActiveSelectionState CreateSkillNoAgentSelectionState(RuntimeSkillData skill)
        {
            // A null skill, or the agent's own default skill (compared by Id), falls back to the
            // standard skill selection state. For example, if the default skill's Id is 5,
            // choosing skill 5 yields StandardSkillSelectionState, while skill 7 goes on to the
            // check below. With a non-null skill and no active agent set, reading DefaultSkill
            // throws NullReferenceException.
            if (skill == null || mVisualEntity.DefaultSkill.Id == skill.Id)
                return new StandardSkillSelectionState(this, mMissionInstance, mVisualEntity, mActionVerificator);

            // Only the area-of-effect state receives the anchor controller. Other skills get the
            // standard no-agent state.
            return skill.IsAreaOfEffectSkill
                ?
                    new AreaOfEffectSkillNoAgentSelectionState(this, mMissionInstance, mActionVerificator, mAoeController, mVisualEntity, skill)
                :
                    new StandardSkillNoAgentSelectionState(this, mMissionInstance, mVisualEntity, mActionVerificator, skill);
        }

        /// <summary>
        /// Two overloads, because the target is either an entity or a cell position.
        /// </summary>
        public IActiveSelectionState CreateStandardSkillInProgressSelectionState(IVisualEntity selectedEntity, RuntimeSkillData skill)
        {
            return new StandardSkillInProgressSelectionState(this, mMissionInstance, mVisualEntity, skill, selectedEntity);
        }

        public IActiveSelectionState CreateStandardSkillInProgressSelectionState(IntVector2D selectedPosition, RuntimeSkillData skill)
        {
            return new StandardSkillInProgressSelectionState(this, mMissionInstance, mVisualEntity, skill, selectedPosition);
        }

        public IActiveSelectionState CreateAreaOfEffectSkillInProgressSelectionState(RuntimeSkillData skill, IntVector2D targetPosition)
        {
            return new AreaOfEffectSkillInProgressSelectionState(this, mMissionInstance, mVisualEntity, skill, targetPosition);
        }

        public IActiveSelectionState CreateSpawnCandidateSelectionState(CharacterSpawnCandidates spawnCandidates)
        {
            return new SpawnInfoSelectionState(this, mActionVerificator, spawnCandidates, mMissionInstance);
        }

        public IActiveSelectionState CreateSpawnInProgressSelectionState(int agentTemplateId, IntVector2D cellPosition)
        {
            return new SpawnInProgressSelectionState(this, mMissionInstance);
        }
    }
}

/*
 * Creates the IActiveSelectionState objects for each step of choosing an action. These cover
 * standard skill selection, a skill chosen without an agent, movement, standard and area-of-effect
 * skills in progress, and choosing and placing a spawn.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IActiveSelectionStateFactory
    {
        /// <summary>
        /// SetActiveAgent is the only member here that returns no state.
        /// </summary>
        void SetActiveAgent(IVisualEntity entity);
        IActiveSelectionState CreateStandardSkillSelectionState();
        IActiveSelectionState CreateMovementInProgressSelectionState(IntVector2D cellPosition);
        IActiveSelectionState CreateSkillNoAgentSelectionState(RuntimeSkillData skill);
        /// <summary>
        /// The two standard-skill in-progress overloads differ in their target, which is either an
        /// entity or a cell position.
        /// </summary>
        IActiveSelectionState CreateStandardSkillInProgressSelectionState(IVisualEntity selectedEntity, RuntimeSkillData skill);
        IActiveSelectionState CreateStandardSkillInProgressSelectionState(IntVector2D selectedPosition, RuntimeSkillData skill);
        /// <summary>
        /// The area-of-effect variant takes the skill first and then a target cell, with no target
        /// entity.
        /// </summary>
        IActiveSelectionState CreateAreaOfEffectSkillInProgressSelectionState(RuntimeSkillData skill, IntVector2D targetPosition);

        IActiveSelectionState CreateSpawnCandidateSelectionState(CharacterSpawnCandidates spawnCandidates);
        /// <summary>
        /// A spawn in progress is described by an int agent template id and a cell.
        /// </summary>
        IActiveSelectionState CreateSpawnInProgressSelectionState(int agentTemplateId, IntVector2D cellPosition);
    }
}

/*
 * Writable side of the active-skill contract. Update replaces the source, skill and executing
 * entity in one call, with isDefault defaulting to false. SelectSkillFor and SelectSkillForAsync
 * both pick a skill for a visual entity, a cell and a target entity. Pointer position changes are
 * passed in through OnPointerPositionChange.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Client.Visualization.Picker;

namespace RENSAREN.Client.Visualization
{
	public interface IUpdatableActiveSkill : IActiveSkill
	{
		void Update( IGenericVisualEntity newSource, SkillDefinition newSkill, Entity newExecutingEntity, bool isDefault = false );
		SkillDefinition SelectSkillFor(IGenericVisualEntity currentVisualEntity, IntVector2D cellCoordinates, Entity targetEntity);
		SkillDefinition SelectSkillForAsync(IGenericVisualEntity currentVisualEntity, IntVector2D cellCoordinates, Entity targetEntity);
		/// <summary>
		/// Unlike the void cycle methods on IUpdatableActiveEntity, these two return an int.
		/// </summary>
		int CycleMovementMode();
		int CycleSkillConfiguration();
		void SkillActivated();
		void OnPointerPositionChange(PointerPosition pos);
		ActivityEvaluationResult GetEvaluationResultResult();
	}
}

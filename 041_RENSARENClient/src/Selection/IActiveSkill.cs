/*
 * Describes the skill currently armed for an executing entity: its SkillDefinition, the executing
 * Entity, the chosen configuration and its index, and the evaluated target results. It also raises
 * four change events that listeners can subscribe to. Update and EvaluateAvailableTargets receive
 * the new source, skill and configuration as inputs. EvaluateTargetPosition returns an
 * ActivityEvaluationResult for an IntVector2D position and a target Entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Selection
{
	public interface IActiveSkill
	{
		event EventHandler OnActiveSkillChanged;
		event EventHandler OnConfigurationChanged;
		event EventHandler OnActiveSkillUpdated;
		event EventHandler OnMousePositionSkillResultChanged;

		SkillDefinition Skill { get; }
		Entity ExecutingEntity { get; }
		bool IsInventorySkill { get; }
		bool IsAoESkill { get; }
		bool IsPositionSkill { get; }
		bool IsDefaultSkillSelected { get; }
		ActivityEvaluationResult LastMousePositionEvaluatorResult { get; }
		PointerPosition PreviousPointerPosition { get; }
		string Name { get; }
		SkillConfiguration CurrentConfiguration { get; }
		void RunSkillConfigAfterSkillExecution();
		SkillTargetResults<IGenericVisualEntity> TargetResults { get; }
		/// <summary>
		/// SuccessfullTargets uses the same key and value types as TargetResults, mapping each
		/// visual entity to its ActivityEvaluationResult.
		/// </summary>
		Dictionary<IGenericVisualEntity, ActivityEvaluationResult> SuccessfullTargets { get; }
		int SkillConfigurationIndex { get; }
		ITriggerActivityContext SkillConfigurationActivityContext { get; }

		bool HasMultipleSkillConfigurations { get; }
		bool IsSingleTargetSkill { get; }

		ActivityEvaluationResult EvaluateTargetPosition(IntVector2D targetPosition, Entity targetEntity);
		void EvaluateAvailableTargets(IGenericVisualEntity newSource, SkillDefinition newSkill, int newSkillConfigurationIndex);

		/// <summary>
		/// isDefault is optional; callers that omit it pass false, and that default is compiled
		/// into each call site.
		/// </summary>
		void Update(IGenericVisualEntity newSource, SkillDefinition newSkill, Entity newExecutingEntity, bool isDefault = false);
		void SetActiveTargetResult(ActivityEvaluationResult result);
	}
}

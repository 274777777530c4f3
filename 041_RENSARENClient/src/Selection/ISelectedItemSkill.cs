/*
 * Tracks a selected item's skill and its target results. Init receives a Func rather than an
 * entity, so the active visual entity is fetched whenever that delegate is called, not fixed at
 * Init.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.Client.Visualization.Agents;
using System;

namespace RENSAREN.Client.Selection
{
	public interface ISelectedItemSkill : IDisposable
	{
		event EventHandler OnResultChanged;
		event EventHandler OnSelectedItemSkillChanged;

		SkillTargetResults<IGenericVisualEntity> TargetResults { get; }
		SkillDefinition Skill { get; }

		void Init(Func<IGenericVisualEntity> retreiveActiveVisualEntity);
		void Update();
	}
}

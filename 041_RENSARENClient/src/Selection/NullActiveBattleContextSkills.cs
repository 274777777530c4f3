/*
 * A do-nothing IUpdateableActiveBattleContextSkills. Every update, busy and ready call is ignored.
 * AvailableSkills stays null because it has no setter or initializer, and OnAvailableSkillsChanged
 * is never raised.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Selection
{
	public class NullActiveBattleContextSkills : IUpdateableActiveBattleContextSkills
	{
		public void UpdateActiveEntity(IGenericVisualEntity visualEntity)
		{
		}

		public void UpdateTargetPosition(IntVector2D targetPosition)
		{
		}

		public void UpdateIsControlledByMyPlayer(bool isControlledByMyPlayer)
		{
		}

		public Dictionary<SkillDefinition, ActivityEvaluationResult> AvailableSkills { get; }
		public event Action OnAvailableSkillsChanged;
		public void OnBusy()
		{
		}

		public void OnReady()
		{
		}
	}
}

/*
 * Holds evaluation results keyed by T, exposed as All plus Successful, Failed, OnlyCostsFailed and
 * LogicFailed, all dictionaries of the same shape; Set takes a whole results dictionary at once.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using System.Collections.Generic;

namespace RENSAREN.Client.Selection
{
	public interface ISkillTargetResults<T>
	{
		Dictionary<T, ActivityEvaluationResult> All { get; }
		Dictionary<T, ActivityEvaluationResult> Successful { get; }
		Dictionary<T, ActivityEvaluationResult> Failed { get; }
		Dictionary<T, ActivityEvaluationResult> OnlyCostsFailed { get; }
		Dictionary<T, ActivityEvaluationResult> LogicFailed { get; }

		void Set(Dictionary<T, ActivityEvaluationResult> results);
		void Clear();
	}
}

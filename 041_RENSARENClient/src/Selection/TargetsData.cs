/*
 * Holds one snapshot of skill target results, the skill that produced them, and the successful
 * targets sorted by ChanceForSuccess, highest first. Targets reads this snapshot for all its
 * target choices.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Selection
{
public class TargetsData
{
	public SkillTargetResults<IGenericVisualEntity> Results { get; private set; }
	public SkillDefinition Definition { get; private set; }
	public IEnumerable<KeyValuePair<IGenericVisualEntity, ActivityEvaluationResult>> OrderedSuccessfullResults { get; private set; }

	private static readonly IEnumerable<KeyValuePair<IGenericVisualEntity, ActivityEvaluationResult>> sEmpty = new List<KeyValuePair<IGenericVisualEntity, ActivityEvaluationResult>>();

	public void Set(SkillTargetResults<IGenericVisualEntity> results, SkillDefinition definition)
	{
		Results = results;
		Definition = definition;
		// A LINQ query with deferred execution. It is sorted again on each enumeration, so it
		// reflects later changes to the Successful dictionary.
		OrderedSuccessfullResults = GetOrderedResults(results);
	}

	private IEnumerable<KeyValuePair<IGenericVisualEntity, ActivityEvaluationResult>> GetOrderedResults(SkillTargetResults<IGenericVisualEntity> results)
	{
		if (results != null)
		{
			var availableTargets = results.Successful;
			return SortTargetsByCth(availableTargets);
		}
		return sEmpty;
	}

	private IOrderedEnumerable<KeyValuePair<IGenericVisualEntity, ActivityEvaluationResult>> SortTargetsByCth(Dictionary<IGenericVisualEntity, ActivityEvaluationResult> availableTargets)
	{
		// A missing chance counts as float.MaxValue, so those targets sort first: chances 0.3,
		// null and 0.8 order as null, 0.8, 0.3. Ties keep dictionary order because the sort is
		// stable.
		return availableTargets.OrderByDescending(t => t.Value.SourceWorkspace.ChanceForSuccess ?? float.MaxValue);
	}
}
}

/*
 * Shows which world-map nodes the active skill can reach. Showing targets and resetting the
 * success preview both switch on every node entity among the skill's successful targets. TurnOff
 * switches the flag off on every node entity in the registry, so it also clears nodes enabled for
 * an earlier skill.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.Visualization.Picker.MetaGameplay
{
	public class WorldMapAvailableSkillTargetVisualization : IAvailableSkillTargetVisualization, IDisposable
	{
		private readonly IVisualEntityRegistry mVisualEntityRegistry;

		public WorldMapAvailableSkillTargetVisualization(IVisualEntityRegistry visualEntityRegistry)
		{
			mVisualEntityRegistry = visualEntityRegistry;
		}

		public void Dispose()
		{
		}

		public void VisualizeAvailableTargets(IGenericVisualEntity activeEntity, IActiveSkill activeSkill)
		{
			EnableReachableNodes(activeSkill);
		}

		public void TurnOff()
		{
			// Iterates the whole registry, not only the nodes enabled earlier, so no stale
			// reachable flag survives a skill change.
			foreach (IVisualWorldMapNodeEntity item in mVisualEntityRegistry.OfType<IVisualWorldMapNodeEntity>())
			{
				item.SetIsReachable(reachable: false);
			}
		}

		public void ResetSkillSuccesPreview(IGenericVisualEntity activeEntity, IActiveSkill activeSkill)
		{
			EnableReachableNodes(activeSkill);
		}

		/// <summary>
		/// Targets whose evaluation failed, and keys that are not world-map node entities, are
		/// skipped; the filtered keys are collected with ToList before any flag is set.
		/// </summary>
		private static void EnableReachableNodes(IActiveSkill activeSkill)
		{
			foreach (IVisualWorldMapNodeEntity item in activeSkill.SuccessfullTargets
				.Where((KeyValuePair<IGenericVisualEntity, ActivityEvaluationResult> a) => a.Value.SkillWasSuccessful)
				.Select((KeyValuePair<IGenericVisualEntity, ActivityEvaluationResult> a) => a.Key)
				.OfType<IVisualWorldMapNodeEntity>().ToList())
			{
				item.SetIsReachable(reachable: true);
			}
		}
	}
}

using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;

namespace RENSAREN.Client.Visualization.Campaign
{
	/// <summary>
	/// Target evaluator of a campaign mission's skills (the online client's evaluator of the same
	/// name stands in RENSAREN.Client.Visualization.Picker): every entity shown in the mission that
	/// passes the validity check and the skill's mouse-over filters is a candidate, once, through its
	/// first visual entity. The selected item's targets come from TargetEvaluatorSelectedItem.
	/// </summary>
	public class TargetEvaluator : ATargetEvaluator
	{
		public TargetEvaluator(EntitySystem entitySystem, IVisualEntityRegistry visualEntityRegistry,
			IActivitySystemDryRunner activitySystemDryRunner, IStaticData staticData)
			: base(entitySystem, visualEntityRegistry, activitySystemDryRunner, staticData)
		{
		}

		protected override IEnumerable<IGenericVisualEntity> GetAvailableTargets(IGenericVisualEntity source, SkillDefinition skill)
		{
			return mVisualEntityRegistry.OfType<IGenericVisualEntity>()
				.Select(visualEntity => visualEntity.Entity)
				.Distinct()
				.Where(IsValidTarget)
				.Where(entity => TargetFilterApplies(entity, skill))
				.Select(entity => mVisualEntityRegistry.Get<IGenericVisualEntity>(entity.Id))
				.ToList();
		}

		protected override TargetFilter[] GetTargetFiltersOfSkill(SkillDefinition skill)
		{
			return skill.ApplyingFiltersForMouseOver;
		}
	}
}

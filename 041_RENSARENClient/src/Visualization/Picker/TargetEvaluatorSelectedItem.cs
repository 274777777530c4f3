/*
 * Target evaluator for selected items. It limits candidates to entities in the source's team field
 * of view and applies the skill's selected-item filters.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization.Picker {
	public class TargetEvaluatorSelectedItem : ATargetEvaluator {
		private IDetectionSystem mDetectionSystem;

		public TargetEvaluatorSelectedItem(
			EntitySystem entitySystem, 
			IVisualEntityRegistry visualEntityRegistry, 
			IActivitySystemDryRunner activitySystemDryRunner,
			IStaticData staticData,
			IDetectionSystem detectionSystem)
: base(entitySystem, visualEntityRegistry, activitySystemDryRunner, staticData) {
			mDetectionSystem = detectionSystem;
		}

		/// <summary>
		/// Entities come from the detection system's team view, must pass the inherited validity
		/// check and the skill's filters, and are mapped to their visual entities. ToList makes the
		/// result a snapshot taken at call time.
		/// </summary>
		protected override IEnumerable<IGenericVisualEntity> GetAvailableTargets(IGenericVisualEntity source, SkillDefinition skill) {
			return mDetectionSystem
				.GetTeamFieldOfView(source.Entity)
				.Where(IsValidTarget)
				.Where(p => TargetFilterApplies(p, skill))
				.Select(entity => mVisualEntityRegistry.Get<IGenericVisualEntity>(entity.Id))
				.ToList();
		}

		/// <summary>
		/// Supplies the skill's selected-item filter set as the filters this evaluator applies.
		/// </summary>
		protected override TargetFilter[] GetTargetFiltersOfSkill(SkillDefinition skill) {
			return skill.ApplyingFiltersForSelectedItem;
		}
	}
}

/*
 * Runs the on-select activities of a skill's currently stored configuration. The calculation adds
 * a result for the source that carries the skill id. When that result applies its state change, it
 * looks up the skill definition and asks the skill's configuration selection for the stored index.
 * It then runs each activity in that configuration's OnSelect list for the target entity.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SelectSkillConfigurationCalculation : ASourceCalculation
	{
		public int SkillId { get; set; }

		[UsedImplicitly]
		public SelectSkillConfigurationCalculation() {}

		public override void ApplyTo( ActivityParameters activityContext )
		{
			activityContext.ResultBuilder.AddSourceResult( new SelectSkillConfigurationCalculationResult( activityContext.Source, SkillId ) );
		}
	}

	public class SelectSkillConfigurationCalculationResult : ACalculationResult
	{
		private readonly int mSkillId;

		public SelectSkillConfigurationCalculationResult( Entity target, int skillId ) : base( target )
		{
			mSkillId = skillId;
		}

		public override ControlFlowResult ApplySingleStateChange( EntitySystem entitySystem, IGameworldInstance gameworldInstance )
		{
			// An unknown skill id is skipped without a log, and the result still returns Continue.
			if ( gameworldInstance.StaticData.GameData.Skills.TryGet( mSkillId, out SkillDefinition skillDef ) )
			{
				var configurationSelection = skillDef.SkillConfigurationSelection;

				int configIndex = configurationSelection.GetStoredConfig( skillDef, Target );
				// Only the upper bound is checked. For example, with 3 configurations an index of
				// 3 or more skips the activities.
				if ( configIndex < skillDef.Configurations.Count )
				{
					SkillConfiguration configuration = skillDef.Configurations[ configIndex ];
					if ( configuration.OnSelect != null )
					{
						foreach ( var activity in configuration.OnSelect )
						{
							// Each activity runs with the null trigger context instance and the
							// target's own grid position. The return value is not used, so one
							// activity's outcome does not stop the loop over the rest.
							gameworldInstance.ActivitySystem.TryRunActivity(
								activity,
								NullTriggerActivityContext.Instance,
								Target,
								Target.GetAgentGridPosition(), 
								null, 
								null,
								0 );
						}
					}
				}
			}

			return ControlFlowResult.Continue;
		}
	}
}

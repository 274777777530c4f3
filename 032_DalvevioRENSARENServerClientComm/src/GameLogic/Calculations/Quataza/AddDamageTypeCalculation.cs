/*
 * Adds the configured damage type to the source workspace's damage-type list while an activity
 * runs, so later steps that read that list see it.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class AddDamageTypeCalculation : ASourceCalculation
	{
		public DamageType DamageType { get; set; }

		[UsedImplicitly]
		public AddDamageTypeCalculation() {}

		public override void ApplyTo( ActivityParameters activityContext )
		{
			// The Contains check keeps the list free of duplicates when the same type is added
			// more than once for one workspace.
			if ( !activityContext.SourceWorkspace.DamageTypes.Contains( DamageType ) )
			{
				activityContext.SourceWorkspace.DamageTypes.Add( DamageType );
			}
		}
	}
}

/*
 * Queues audio for an unarmed melee strike on the source. When the executing entity has no
 * WeaponDefinitionComponent, it first sets weapon-type and upgrade audio parameters, chosen from
 * the melee attack height. Single-shot and impact events are queued in every case, armed or not.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.Audio.Parameters;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Audio;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Audio;
using WeaponType = Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters.WeaponType;
using WeaponUpgrade = Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters.WeaponUpgrade;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetUnarmedMeleeAudioParameterCalculation : ASourceCalculation
	{
		[UsedImplicitly]
		public SetUnarmedMeleeAudioParameterCalculation() { }

		public override void ApplyTo(ActivityParameters activityParameters)
		{
			if (!activityParameters.ExecutingEntity.HasComponent<WeaponDefinitionComponent>())
			{
				var parameters = new AudioParameterList();
				// A downward attack is voiced as a kick and any other height as a punch; both
				// report no silencer.
				if (activityParameters.SourceWorkspace.MeleeResult.AttackHeight == MeleeAttackHeight.Down)
				{
					parameters.Add<WeaponType>(AudioParameters.weapontype, WeaponType.melee_kick);
					parameters.Add<WeaponUpgrade>(AudioParameters.weaponupgrade, WeaponUpgrade.no_silencer);
				} else
				{
					parameters.Add<WeaponType>(AudioParameters.weapontype, WeaponType.melee_punch);
					parameters.Add<WeaponUpgrade>(AudioParameters.weaponupgrade, WeaponUpgrade.no_silencer);
				}
				ActiveAudioParametersComponent activeAudioParametersComponent;
				// The source's currently active parameters are queued first and the unarmed list
				// after them, so the unarmed weapon type and upgrade follow the active set in
				// result order.
				if(activityParameters.Source.TryGetComponent(out activeAudioParametersComponent)) {
					activityParameters.ResultBuilder.AddSourceResult(new SetAudioGameobjectParametersResult(activityParameters.Source, activeAudioParametersComponent.Parameters));
				}
				activityParameters.ResultBuilder.AddSourceResult(new SetAudioGameobjectParametersResult(activityParameters.Source, parameters));
			}
			// Queued after any parameter results, so in result order the events come after the
			// parameters.
			activityParameters.ResultBuilder.AddSourceResult(new TriggerAudioGameobjectEventCalcualtionResult(
				activityParameters.Source, new List<AudioGameobjectEvent>()
				{
				new AudioGameobjectEvent(AudioParameters.play_single_shot.Name),
				new AudioGameobjectEvent(AudioParameters.play_impact.Name), }
					)
			);
		}
	}
}

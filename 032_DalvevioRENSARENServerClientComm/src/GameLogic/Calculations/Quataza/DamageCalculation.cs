/*
 * Describes a damage effect in two ways: for tooltips it scales the selected weapon's minimum and
 * maximum damage by the relative damage modifier, and when applied it queues a
 * DamageCalculationResult on the target. That result carries this object's damage flags and a
 * callback that records death information if the target is killed. The tooltip path reads weapon
 * status values only, while the damage path leaves all arithmetic to the result.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Audio.Parameters;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class DamageCalculation : ADamageCalculation, ITooltipRelevantCalculation
	{
		public bool IncludeSourceDamage { get; set; }
		public bool IgnoreArmor { get; set; }
		public float AdditionalDamage { get; set; }
		public bool OnlyAdditionalDamage { get; set; }

        [fsIgnore]
	    public override IEnumerable<ITooltipRelevantCalculation> TooltipRelevantCalculations
        {
	        // Yields only this instance, so the tooltip collector reaches
	        // UpdateTooltipInformations on it; fsIgnore keeps this computed sequence out of
	        // FullSerializer output.
	        get { yield return this; }
	    }

        [UsedImplicitly]
		public DamageCalculation()
		{
		}

	    public void UpdateTooltipInformations(TooltipCollectorParameters parameters)
	    {
            var sourceContainer = parameters.EntitySystem.GetComponent<StatusValueContainer>(parameters.Source);
            var weaponComponent = parameters.EntitySystem.GetComponent<CurrentSelectedItemComponent>(parameters.Source);
            var weapon = weaponComponent.Entity;
            // Without a selected weapon, MinDamage and MaxDamage keep whatever values they already
            // had. Example: a weapon minimum of 4, a maximum of 10 and a modifier of 1.5 give 6
            // and 15.
            if (weapon != null)
	        {
	            var weaponContainer = weapon.GetComponent<StatusValueContainer>();
                parameters.MinDamage = GetScaledDamage(GameLogicIDs.ItemStatusValues.DamageMinimum, sourceContainer, weaponContainer, parameters.ModifiedRelativeDamage);
                parameters.MaxDamage = GetScaledDamage(GameLogicIDs.ItemStatusValues.DamageMaximum, sourceContainer, weaponContainer, parameters.ModifiedRelativeDamage);
	        }
	    }

        float GetScaledDamage(int key, StatusValueContainer statusValueContainerSource, StatusValueContainer weaponStatusValueContainer, float relativeDamageModifier)
        {
            return weaponStatusValueContainer[key].Value * relativeDamageModifier;
        }

	    public override void ApplyTo(EntityCalculationParameters parameters)
		{
			// The lambda reads the source's grid position and the stealth-kill flag only when it
			// runs, not when the result is created here.
			System.Action onKillAction = () => UpdateDeathVariablesForTarget(parameters.EntitySystem, parameters.Target, parameters.Source, parameters.Source.GetAgentGridPosition(), parameters.SourceWorkspace.IsStealthKill);
            parameters.ResultBuilder.AddEntityResult(parameters.Target, new DamageCalculationResult(parameters, parameters.Target, IncludeSourceDamage, IgnoreArmor, onKillAction, AdditionalDamage, OnlyAdditionalDamage));
		}
	}
}

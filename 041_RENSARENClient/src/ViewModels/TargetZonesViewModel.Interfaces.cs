/*
 * Models hit data per zone for targeting. A zone view model holds chance to hit and armor, which
 * are written together through SetValues. The zones view model maps each TargetHitAreaComponent to
 * a zone view model, tracks a default and a current zone, and controls whether zones are shown.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.ViewModels
{
	public interface ITargetZoneViewModel
	{
		IObservableValue<float> ChanceToHit { get; }
		IObservableValue<float> Armor { get; }

		void SetValues(float chanceToHit, float armor);
	}

	public interface ITargetZonesViewModel
	{
		IObservableValue<bool> ShowTargetZones { get; }
		IObservableCollection<KeyValuePair<TargetHitAreaComponent, ITargetZoneViewModel>> TargetHitAreaChances { get; }
		IObservableValue<TargetHitAreaComponent> DefaultTargetZone { get; }
		IObservableValue<TargetHitAreaComponent> CurrentTargetZone { get; }

		bool AreTargetZonesEnabled();
		void SetTargetZonesEnabled(bool isEnabled);

		void SetTargetAreaHitChances(Dictionary<TargetHitAreaComponent, ITargetZoneViewModel> targetHitAreaHitChance);
		/// <summary>
		/// Uses the bool-plus-out Try convention for looking up a zone.
		/// </summary>
		bool TryGetTargetZones(TargetHitAreaComponent targetZone, out ITargetZoneViewModel viewModel);
		void AddTargetZone(TargetHitAreaComponent targetZone, ITargetZoneViewModel viewModel);
		void SetDefaultTargetZone();
		void SetCurrentTargetZone(TargetHitAreaComponent zone);
	}
}

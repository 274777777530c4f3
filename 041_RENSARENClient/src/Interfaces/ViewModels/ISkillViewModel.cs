/*
 * Disposable skill model. It exposes observable rage cost, damage, range, critical damage, enabled
 * and requirements flags, and selected runtime data. It also has a fixed name, description, icon,
 * ownership flag, availability flag and numeric id, with ToggleActivation as its single action.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface ISkillViewModel : IDisposable
	{
		IObservableValue<int> RageCosts { get; }
		IObservableValue<int> Damage { get; }
		IObservableValue<int> AttackRange { get; }
		IObservableValue<int> CriticalDamage { get; }
		IObservableValue<bool> IsEnabled { get; }

		string Name { get; }
		string Description { get; }
		string Icon { get; }
		bool IsOwn { get; }
	    IObservableValue<bool> AreRequirementsFullfilled { get; }

	    void ToggleActivation();

		bool IsAvailable { get; }

		ulong Id { get; }

		IObservableValue<RuntimeSkillData> SelectedSkillData { get; }
	}
}

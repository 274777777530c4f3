/*
 * Disposable ship model. It has a fixed name, description and icon, observable health, maximum
 * health and AetherValue, an observable collection of master spells, an ownership flag, and a
 * lookup of named Transforms through GetAnchor.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces;
using System;
using UnityEngine;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface IShipViewModel : IDisposable
	{
		string Name { get; }

		string Description { get; }

		string Icon { get; }

		IObservableValue<int> CurrentHealth { get; }

		IObservableValue<int> MaxHealth { get; }

        IObservableValue<AetherValue> Aether { get; }

		IObservableCollection<ISkillViewModel> MasterSpells { get; }

		bool IsOwn { get; }

		Transform GetAnchor(string name);
	}
}

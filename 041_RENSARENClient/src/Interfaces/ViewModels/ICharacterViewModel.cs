/*
 * Disposable combat character model. It combines observable health, movement, rage, initiative and
 * action values with a fixed name, icon, ownership flag and maximum aether. It also exposes the
 * character's Unity GameObject as an observable, its normal, super and ultimate skills, its status
 * values and faction, and a ShowStats and DontShowStats pair for toggling the stat display.
 */
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using System;
using UnityEngine;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface ICharacterViewModel : IDisposable {
		IObservableValue<int> CurrentHealth { get; }
		IObservableValue<int> MaxHealth { get; }
		IObservableValue<int> MovementRange { get; }
		IObservableValue<float> CurrentRageRelative { get; }
		IObservableValue<int> CurrentRage { get; }
		string Name { get; }
		string Icon { get; }
		IObservableValue<int> InitiativeOrder { get; }
		IObservableValue<int> CurrentActions { get; }
		IObservableValue<GameObject> GameObject { get; }
		ISkillViewModel NormalSkill { get; }
		ISkillViewModel SuperSkill { get; }
		ISkillViewModel UltimateSkill { get; }
		bool IsOwn { get; }
		int MaxAether { get; }
        IEnumerable<StatusValue> StatusValues { get; }

        IFactionData Faction { get;}

		void ShowStats();
		void DontShowStats();
	}
}

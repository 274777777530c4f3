/*
 * Wraps an Entity with observable values from the DataBinding namespace: action counts, health and
 * max health, name, selection, death, and whether the local player controls it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Selection
{
	public interface ITeamEntity
	{
		Entity Entity { get; }

		IObservableValue<int> StandardActions { get; }
		IObservableValue<int> MovementActions { get; }
		IObservableValue<bool> Selectable { get; }
		IObservableValue<bool> IsControlledByMyPlayer { get; }
		IObservableValue<int> Health { get; }
		IObservableValue<int> MaxHealth { get; }
		IObservableValue<string> Name { get; }
		IObservableValue<bool> Selected { get; }
		IObservableValue<bool> IsDead { get; }

		void Select();
		void Update(bool isSelected);
		void ReEvauluateIsControlledByMyPlayer();
	}
}

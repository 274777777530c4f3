/*
 * Contract for a status effect: its id, name and icon, its timing (interval, duration, turn phase
 * and whether it is removed after battle), the activity run on entering, the activities run on
 * each tick, the activity run on leaving, plus extra components and status value modifiers.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
	public interface IStatusEffectComponent : IInstantiableComponent
	{
		int Id { get; }
		int Intervall { get; }
		int Duration { get; }
		bool RemoveAfterBattle { get; }

		string Name { get; }
		string IconPath { get; }
		TurnPhase TurnPhase { get; }

		Activity OnEnter { get; }
		Activity[] OnTick { get; }
		Activity OnExit { get; }
		List<IInstantiableComponent> Components { get; }
		StatusValueModifier[] Modifiers { get; }
	}
}

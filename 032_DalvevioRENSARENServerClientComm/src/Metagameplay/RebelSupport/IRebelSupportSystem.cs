/*
 * Holds the rebel squads and battle-ready rebels and adds rebels to squads.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.RebelSupport
{
	public interface IRebelSupportSystem : IGameworldSystem, IEventSystemInterest
	{
		/// <summary>
		/// RebelSquads is an IObservableCollection from the data-binding namespace, while
		/// BattleReadyRebels is a plain List.
		/// </summary>
		IObservableCollection<Entity> RebelSquads { get; }
		List<Entity> BattleReadyRebels { get; }
		/// <summary>
		/// Adds a rebel to a squad from a template id; the bool reports the outcome.
		/// </summary>
		bool AddRebelToRebelSquad(Entity squad, int templateID);
	}
}

/*
 * Keeps a team's initiative order of entities, which callers can count, enumerate, search and
 * change.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
	public interface ITeambasedInitiativeOrder : IEnumerable<Entity>
	{
		int Count { get; }
		bool Empty { get; }

		/// <summary>
		/// Returns a LinkedListNode, so callers can step through neighbours with Next and Previous.
		/// </summary>
		LinkedListNode<Entity> Find(Entity entity);
		void Add(Entity entity);
		void Remove(Entity entity);
	}
}

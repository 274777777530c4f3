/*
 * Creates and enumerates factions, assigns entities to them, orders them, and answers how two
 * entities relate.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions
{
	public interface IFactionSystem : IEnumerable<Faction>, IEventSystemInterest
	{		
		/// <summary>
		/// Initialize takes an existing list; CreateFactions builds a new one, so a list from
		/// CreateFactions can be passed on to Initialize.
		/// </summary>
		void Initialize(List<Faction> factions);

		List<Faction> CreateFactions();

		void CreateMemberships();

		/// <summary>
		/// Builds a FactionSequence from the factions the system holds.
		/// </summary>
		FactionSequence CreateFactionSequence();

		Faction GetFactionOfMember(Entity source);

		/// <summary>
		/// Returns Ally, Enemy or Neutral for the pair a and b.
		/// </summary>
		FactionRelationship GetRelationship(Entity a, Entity b);		
	}
}

/*
 * Group sequence whose groups are the given factions, in the order they are enumerated. It
 * replaces the base constructor's list with a fresh one filled with each faction.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;
using RENSAREN.Core.Compatibility.Logging;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    public class FactionSequence : AGroupSequence
    {
        public FactionSequence(IEnumerable<Faction> factions)
        {
            Groups = new List<IEntityGroup>();

            foreach (var faction in factions)
            {
                Groups.Add(faction);
            }
        }

        /// <summary>
        /// Defers to the group itself, so each faction decides which of its members can act.
        /// </summary>
        public override IEnumerable<Entity> GetActiviatableMembers(IEntityGroup group)
        {
            return group.GetActiviatableMembers();
        }
    }
}

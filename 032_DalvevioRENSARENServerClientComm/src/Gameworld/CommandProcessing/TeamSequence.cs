/*
 * Builds a group sequence whose groups are the given teams in list order, and asks each group
 * itself which of its members can be activated.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
	public class TeamSequence : AGroupSequence
	{
		public TeamSequence(List<Team> teams)
		{
			Groups = new List<IEntityGroup>();
			foreach (var team in teams)
			{
				Groups.Add(team);
			}
		}

		public override IEnumerable<Entity> GetActiviatableMembers(IEntityGroup group)
		{
			return group.GetActiviatableMembers();
		}
	}
}

/*
 * Given an entity and an item, returns the evaluated target entities as a HashSet, so it contains
 * no duplicates.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
	public interface ISelectedItemTargetsEvaluator
	{
		HashSet<Entity> Evaluate(Entity entity, Entity item);
	}
}

/*
 * Passes each status value update on to every collection given to Add, so a caller holding one
 * IGameworldStatusValueObserverCollection reaches them all. With no collections added, an update
 * does nothing.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;

using RENSAREN.Client.Mission.ResourceLoading;

namespace RENSAREN.Client.Gameplay
{
	public class CompositeGameworldStatusValueObserverCollection : IGameworldStatusValueObserverCollection
	{
		readonly List<IGameworldStatusValueObserverCollection> mGameworldStatusValueObservers = new List<IGameworldStatusValueObserverCollection>();

		public void UpdateStatusValue(Entity activeEntity, int statusValueId, int newValue)
		{
			mGameworldStatusValueObservers.Apply(m => m.UpdateStatusValue(activeEntity, statusValueId, newValue));
		}

		public void Add(IGameworldStatusValueObserverCollection gameworldStatusValueObserverCollection)
		{
			mGameworldStatusValueObservers.Add(gameworldStatusValueObserverCollection);
		}
	}
}

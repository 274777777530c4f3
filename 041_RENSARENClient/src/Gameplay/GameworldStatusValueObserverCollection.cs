/*
 * Groups observers by the status value id they watch, and on each update gives the new value to
 * every observer registered for that id. The constructor gathers the observers once from the
 * collector. An update does not pass its entity argument on to the observers.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;
using RENSAREN.UnityCommons.Gameplay;
using RENSAREN.Core.Compatibility.Math;
using AoTIntComparer = RENSAREN.Core.Compatibility.Math.AoTIntComparer;

using RENSAREN.Client.Mission.ResourceLoading;

namespace RENSAREN.Client.Gameplay
{
	public class GameworldStatusValueObserverCollection : IGameworldStatusValueObserverCollection
	{
		/// <summary>
		/// Maps a status value id to all observers for it. An id with several observers holds one
		/// list with all of them in collection order.
		/// </summary>
		readonly Dictionary<int, List<IGameworldStatusValueObserver>> mObserverDictionary = new Dictionary<int, List<IGameworldStatusValueObserver>>(AoTIntComparer.Instance);

		public GameworldStatusValueObserverCollection(IGameworldStatusValueObserverCollector observerCollector)
		{
			foreach (IGameworldStatusValueObserver observer in observerCollector.CollectObservers())
			{
				List<IGameworldStatusValueObserver> entry;
				if (!mObserverDictionary.TryGetValue(observer.GameworldStatusValueId, out entry))
				{
					entry = new List<IGameworldStatusValueObserver>();
					mObserverDictionary[observer.GameworldStatusValueId] = entry;
				}
				entry.Add(observer);
			}
		}

		public void UpdateStatusValue(Entity activeEntity, int statusValueId, int newValue)
		{
			// If no observer watches an id, an empty list is stored for it so the indexer below
			// does not throw. The dictionary therefore keeps an entry for each unknown id that has
			// been updated.
			if (!mObserverDictionary.ContainsKey(statusValueId))
			{
				mObserverDictionary.Add(statusValueId, new List<IGameworldStatusValueObserver>());
			}
			foreach (var observer in mObserverDictionary[statusValueId])
			{
				observer.UpdateStatusValue(newValue);
			}
		}
	}
}

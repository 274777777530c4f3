/*
 * Finds every loaded, active AGameworldStatusValueObserverComponent in the Unity scene, logs how
 * many there are, and returns the component array as the observer sequence.
 */
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.UnityCommons.Gameplay;
using RENSAREN.Core.Compatibility.Logging;

using RENSAREN.Client.Mission.ResourceLoading;

namespace RENSAREN.Client.Gameplay
{
	public class GameworldStatusValueObserverCollector : IGameworldStatusValueObserverCollector
	{
		public IEnumerable<IGameworldStatusValueObserver> CollectObservers()
		{
			AGameworldStatusValueObserverComponent[] observers = GameObject.FindObjectsOfType<AGameworldStatusValueObserverComponent>();
			Logger.Default.Info("Found {0} Gameworld status value observers", observers.Length);
			return observers;
		}
	}
}

/*
 * Enables or disables the first GameCameraUnityComponent found among all loaded objects, inactive
 * ones included. It logs a warning if none exists and finishes immediately either way.
 */
using System.Linq;
using UnityEngine;

using RENSAREN.UnityCommons.Visualization.JANCamera;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Effects {
	public class SetGameCameraUnityComponentState : AVisualEffect {
		public bool State;

		protected override void Execute() {
			var component = Resources.FindObjectsOfTypeAll<GameCameraUnityComponent>().FirstOrDefault();
			if (component != null) {
				component.enabled = State;
			}
			else {
				Logger.Default.Warning($"{nameof(SetGameCameraUnityComponentState)}, {nameof(Execute)}: Could not find {nameof(GameCameraUnityComponent)}!");
			}
			FinishEffect();
		}
	}
}

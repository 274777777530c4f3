/*
 * Reports the mouse position and screen size from Unity's Input and Screen, and always counts as
 * valid whatever the window mode is.
 */
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Camera.Unity
{
	[IgnoreForCoverage]
	public class DefaultWindowUtility : IUnityWindowUtility
	{
		/// <summary>
		/// Keeps only x and y of Unity's mouse position and drops z.
		/// </summary>
		public Vector2D MousePosition => new Vector2D(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y);

		public Vector2D WindowSize => new Vector2D(Screen.width, Screen.height);
		public bool IsValid => true;
	}
}

/*
 * A navigation direction with its angle, vector, debug color and name, plus the choice of four or
 * eight segments.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.UINavigation
{
	public struct NavigationDirection
	{
		public float    Angle;
		public Vector2	Direction;
		public Color	DebugColor;
		public string Name;
	}

	public enum NavigationDirectionSegmentation { Quater, Eight };
}

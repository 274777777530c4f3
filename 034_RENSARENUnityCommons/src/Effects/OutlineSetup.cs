/*
 * Holds an outline's width and colour, plus a shared default of width 1.25 in half-transparent
 * dark grey.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	public class OutlineSetup {
		public float Width;
		public Color Color;

		public OutlineSetup(float width, Color color) {
			Width = width;
			Color = color;
		}

		public static OutlineSetup OUTLINE_ENTITY_DEFAULT = new OutlineSetup(1.25f, new Color(0.2f, 0.2f, 0.2f, 0.5f));
	}
}

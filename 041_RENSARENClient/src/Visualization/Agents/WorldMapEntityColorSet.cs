/*
 * Groups the three colors a world map entity uses: a normal tint, a selected tint and a base
 * color. Shared static instances cover graph nodes, the player's agent and, keyed by faction
 * relationship, other agents. Node and player colors are read from ColorManager when the class is
 * initialized. Faction colors are fixed values; Neutral is white at alpha 160 of 255, rising to
 * 224 when selected.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Client.UserInterface.Setup;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
	public class WorldMapEntityColorSet
	{
		/// <summary>
		/// Normal and Base read the same scheme entry, so an unselected node shows its base color.
		/// </summary>
		public static readonly WorldMapEntityColorSet NormalNodeColors = new WorldMapEntityColorSet
		{
			Normal = ColorManager.Get(ColorManager.Scheme.WorldMapNodeBase),
			Selected = ColorManager.Get(ColorManager.Scheme.HighlightColor),
			Base = ColorManager.Get(ColorManager.Scheme.WorldMapNodeBase)
		};

		public static readonly WorldMapEntityColorSet PlayerAgentColors = new WorldMapEntityColorSet
		{
			Normal = ColorManager.Get(ColorManager.Scheme.DefaultColor),
			Selected = ColorManager.Get(ColorManager.Scheme.HighlightColor),
			Base = ColorManager.Get(ColorManager.Scheme.DefaultColor)
		};

		/// <summary>
		/// Only Enemy, Neutral and Ally have entries, so an indexer lookup with any other
		/// relationship throws KeyNotFoundException; use TryGetValue when the value might fall
		/// outside these three.
		/// </summary>
		public static readonly Dictionary<FactionRelationship, WorldMapEntityColorSet> FactionRelationColorSets = new Dictionary<FactionRelationship, WorldMapEntityColorSet>
		{
			{
				FactionRelationship.Enemy,
				new WorldMapEntityColorSet
				{
					Normal = Color.blue,
					Selected = Color.white,
					Base = Color.blue
				}
			},
			{
				FactionRelationship.Neutral,
				new WorldMapEntityColorSet
				{
					Normal = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 160),
					Selected = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 224),
					Base = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 160)
				}
			},
			{
				FactionRelationship.Ally,
				new WorldMapEntityColorSet
				{
					Normal = Color.yellow,
					Selected = Color.white,
					Base = Color.yellow
				}
			}
		};

		/// <summary>
		/// The setters are public, so changing a color on a static instance changes it for every
		/// user of that shared set.
		/// </summary>
		public Color Normal { get; set; }

		public Color Selected { get; set; }

		public Color Base { get; set; }
	}
}

/*
 * For each entity that FilteredAgent picks for Target, finds one anchor transform through the
 * entity's CharacterAnchorPoints component. Names in Anchor are tried in order, and the first one
 * that resolves to something other than the entity's root transform is kept. At most one transform
 * is returned per entity. An error is logged when no anchor is found on any entity.
 */
namespace RENSAREN.Content.Effects
{
	using System.Collections.Generic;
	using System.Linq;
	using Dalvevio.Core.Compatibility.AoT;
	using RENSAREN.Content.TechArt;
	using RENSAREN.Core.Compability.Logging;
	using RENSAREN.UnityCommons.Effects;
	using RENSAREN.UnityCommons.Interfaces.Visualization;
	using UnityEngine;

	using Logger = RENSAREN.Core.Compability.Logging.Logger;

	[System.Serializable]
	public class FilteredAnchor
	{
		public TargetType Target;
		public string[] Anchor;


		public FilteredAnchor()
		{
		}

		public List<Transform> FilterTarget(VisualActivityParameters parameters)
		{
			var targets = new List<ITimelineEntity>();
			targets = FilteredAgent.FilterTarget(parameters: parameters, target: this.Target);
			var result = new List<Transform>();
			foreach (var target in targets)
			{
	
				if (target != null && target.GameObject != null)
				{
					var anchorComponent = target.GameObject.GetComponent<CharacterAnchorPoints>();
					if (anchorComponent != null)
					{
						// Example: with Anchor {"Hand", "Chest"}, if "Hand" resolves to the root
						// transform, "Chest" is tried next. The break stops the search at the
						// first accepted name.
						foreach (var anchor in this.Anchor)
						{
							var anchorTransform = anchorComponent.FindAnchor(search: anchor);

							// A lookup that returns the entity's own root transform is not
							// accepted, so the loop moves on to the next name.
							if (anchorTransform == target.GameObject.transform)
							{
								continue;
							}

							if (this.IsValidAnchor(t: anchorTransform, agent: target) == false)
							{
								continue;
							}

							result.Add(item: anchorTransform);
							break;
						}
					}
				}
			}

			targets.Clear();

			// A null from FindAnchor passes both checks and gets added; it is removed here.
			result.RemoveAll(match: t => t == null);

			if (result.Count == 0)
			{
                // Aggregate joins the names with commas. With an empty Anchor array it has no seed
                // and throws InvalidOperationException.
                Logger.Error(message: "FilteredAnchor: Couldn't find anchor of name:{0} in target of type: {1}", this.Anchor.Aggregate(func: (a, b) => a + ", " + b),
                    this.Target.ToString()
				);
            }

			return result;
		}

		private bool IsValidAnchor(Transform t, ITimelineEntity agent)
		{
			if (t == agent.GameObject.transform)
			{
				return false;
			}

			return true;
		}
	}
}

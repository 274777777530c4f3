/*
 * Loads the marker and pulse sprites from Resources paths in Awake and assigns them to the two
 * sprite renderers.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
    [IgnoreForCoverage]
	public class CharacterIcon : MonoBehaviour 
	{
		public string Icon = "GUI/Textures/Metagameplay/quest_Icons/marker_story_quest_exclamation";
		public string PulseIcon = "GUI/Textures/Metagameplay/quest_Icons/marker_story_quest_pulsing";

		public SpriteRenderer IconSprite;
		public SpriteRenderer PulseSprite;

		public void Awake () 
		{
			var icon = Resources.Load<Sprite>(Icon);
			IconSprite.sprite = icon;

			// An empty or null pulse path disables the pulse renderer instead of loading a sprite.
			// A path that Resources cannot find leaves the sprite null.
			if (!string.IsNullOrEmpty(PulseIcon))
			{
				var pulseSprite = Resources.Load<Sprite>(PulseIcon);
				PulseSprite.sprite = pulseSprite;
			}
			else
			{
				PulseSprite.enabled = false;
			}
		}
	}
}

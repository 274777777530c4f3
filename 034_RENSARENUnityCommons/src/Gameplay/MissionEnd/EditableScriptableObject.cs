/*
 * Base asset: subclasses say whether they are editable and may override the white background.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace RENSAREN.UnityCommons.Gameplay.MissionEnd
{
	public abstract class EditableScriptableObject : ScriptableObject
	{
		public abstract bool Editable();
		public virtual Color BackgroundColor()
		{
			return Color.white;
		}
	}
}

/*
 * Inspector attribute that carries the Type whose ids a field may hold, as used with
 * TutorialTriggerIds.
 */
using static RENSAREN.ServerClientCommons.Interfaces.Gameworld.GameLogicIDs;
using UnityEngine;

namespace RENSAREN.Content.Utilities
{
	public class GameLogicIdAttribute : PropertyAttribute
	{
		private System.Type mAllowed;

		public System.Type Allowed
		{
			get { return mAllowed; }
			set { mAllowed = value; }
		}
	}
}

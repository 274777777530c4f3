/*
 * An objective entry view that exposes a single read-only Image property.
 */
using UnityEngine.UI;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.UIController
{
	public class ObjectiveMainEntryView : IObjectiveEntryView
	{				
		public Image Image { get; }
	}
}

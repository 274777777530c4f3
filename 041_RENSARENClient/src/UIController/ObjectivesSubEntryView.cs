/*
 * An objective sub-entry view with one read-only Image, shaped like the main entry.
 */
using UnityEngine.UI;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.UIController
{
	public class ObjectivesSubEntryView : IObjectiveEntryView
	{				
		public Image Image { get; }
	}
}

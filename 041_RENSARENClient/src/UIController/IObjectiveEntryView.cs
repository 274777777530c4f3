/*
 * View for an objective entry that exposes its Unity UI Image.
 */
using UnityEngine.UI;

namespace RENSAREN.Client.UIController
{
	public interface IObjectiveEntryView
	{
		Image Image { get; }
	}
}

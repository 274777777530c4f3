/*
 * Converts a screen position into a pointer position; isUIBlocking defaults to true.
 */
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Picker
{
	public interface IMousePositionConverter
	{
		PointerPosition Convert(Vector2D screenPosition, bool isUIBlocking = true);
	}
}

/*
 * Holds a single settable bool in a reference type, with no change notification.
 */
namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class AoTBoolWrapper
	{
		public bool Value { get; set; }
	}
}

/*
 * Event data carrying one flag, set at construction, telling whether focus was lost.
 */
using System;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI
{
	public class FocusEventArgs : EventArgs
	{
		public bool LostFocus { get; private set; }

		public FocusEventArgs(bool lostFocus)
		{
			LostFocus = lostFocus;
		}
	}
}

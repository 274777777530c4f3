using System;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Utilities
{
	/// <summary>
	/// Tints the immediate mode GUI drawn inside a using block: the background colour is set on
	/// creation and the previous one is put back on Dispose.
	/// </summary>
	public sealed class GUIBackgroundColor : IDisposable
	{
		private readonly Color mPreviousColor;

		public GUIBackgroundColor(Color color)
		{
			mPreviousColor = GUI.backgroundColor;
			GUI.backgroundColor = color;
		}

		public void Dispose()
		{
			GUI.backgroundColor = mPreviousColor;
		}
	}
}

/*
 * Builds delegates that map a bool to one of two colors or run one of two actions, using the first
 * for true.
 */
using System;

using UnityEngine;


namespace RENSAREN.Client.UserInterface.Utilities
{
	public static class Alternate
	{
		public static Func<bool, Color> Color(Color trueColor, Color falseColor)
		{
			return v => v ? trueColor : falseColor;
		}


		public static Action<bool> Function(Action trueAction, Action falseAction)
		{
			return v => {
				if (v) trueAction();
				else falseAction();
			};
		}
	}
}

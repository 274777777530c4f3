/*
 * Field-of-view calculator that ignores all its arguments and returns the same empty FovResult on
 * every call.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Coverage;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
	[IgnoreForCoverage]
	public class NullFieldOfViewCalculator : IFieldOfViewCalculator
	{
		/// <summary>
		/// One shared instance, so callers receive the same object on every call.
		/// </summary>
		private static readonly FovResult sEmptyFovResult = new FovResult();

		public FovResult ComputeFov(Entity entity, IntVector2D origin, IntVector2D direction, int range, int angle = 0, int sideStepAngle = 0)
		{
			return sEmptyFovResult;
		}
	}
}

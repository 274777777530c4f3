/*
 * Describes one line-of-sight visualization result: the underlying result, its outcome category,
 * where sight breaks, a display color and note, and disposal.
 */
using System;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace RENSAREN.Client.Visualization
{
	public interface ISingleLosVisualizationResult : IDisposable
	{
		ILineOfSightResult LineOfSightResult { get; }
		SingleResultDescription Description { get; }
		Vector3D LosBreakingPosition { get; }

		Color GetColor();

		string GetNote();

		void ShowLosBreakingPosition();
	}
}

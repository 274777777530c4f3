using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Visualization.JANCamera;

namespace RENSAREN.Client.Visualization.Campaign
{
	/// <summary>
	/// Timelines of a campaign mission (the online client's ITimelineController stands in
	/// RENSAREN.Client.Visualization): skill and movement step timelines, kept in one container per id.
	/// </summary>
	public interface ITimelineController
	{
		void DestroyTimelineContainer(Guid id);
		/// <summary>
		/// The id given here is the same Guid that DestroyTimelineContainer takes. The callback is the
		/// finish that the timeline's end effects invoke, which may come before the timeline ends.
		/// </summary>
		ITimeline CreateTimeline(Guid id, IVisualEntity source, IVisualEntity target, IntVector2D targetPosition, IntVector2D originalTargetPosition,
			string timelinePrefab, IGameCamera activeCamera, Action callback, ITimelineCalculationContext context);
	}
}

/*
 * Creates a timeline from a prefab path, visual activity parameters and a callback, and destroys
 * timeline containers; both methods are keyed by a Guid id.
 */
using System;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;

namespace RENSAREN.Client.Visualization
{
	public interface ITimelineController
	{
		void DestroyTimelineContainer(Guid id);
		ITimeline CreateTimeline(Guid id, VisualActivityParameters parameters, string timelinePrefabPath, Action callback);
	}
}

/*
 * Holds timelines added through Add, destroys all of them on request, takes finish notifications,
 * and reports whether it is ready for removal.
 */
using Dalvevio.Unity.Timelines.Interfaces;

namespace RENSAREN.Client.Visualization
{
	public interface ITimelineContainer
	{
		void Add(ITimeline timeline);
		void DestroyAll();
		void OnTimelineFinish();

		bool ReadyForRemoval { get; }
	}
}

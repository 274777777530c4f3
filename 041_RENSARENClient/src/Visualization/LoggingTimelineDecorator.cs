/*
 * Wraps an ITimeline and forwards every member to it, adding only an Info log of the tag before
 * FireEvent is passed on. Dispose destroys the wrapped timeline as a Unity object.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Timelines.Interfaces;
using Dalvevio.Unity.Timelines.Interfaces.Debugging;
using RENSAREN.Core.Compability.Logging;
using Object = UnityEngine.Object;

namespace RENSAREN.Client.Visualization
{
	public class LoggingTimelineDecorator : ITimeline, System.IDisposable
	{
		public void ResetAndDeactivate()
		{
			mInner.ResetAndDeactivate();
		}

		public void FireEvent(string tag)
		{
			// The log comes before the inner call, so the tag is recorded even if the inner
			// FireEvent throws.
			Logger.Info("LoggingTimelineDecorator.FireEvent(): {0}", tag);
			mInner.FireEvent(tag);
		}

		public void EffectFinished(IVisualEffect effect)
		{
			mInner.EffectFinished(effect);
		}

		public T Get<T>() where T : class
		{
			return mInner.Get<T>();
		}

		public void Finished()
		{
			mInner.Finished();
		}

		public void StartTimeline()
		{
			mInner.StartTimeline();
		}

		public IEnumerable<string> AvailableEvents
		{
			get { return mInner.AvailableEvents; }
		}

		public IDebugEventStream DebugEvents
		{
			get { return mInner.DebugEvents; }
		}

		public void Dispose()
		{
			// The cast throws InvalidCastException unless the wrapped timeline is a
			// Dalvevio.Unity.Timelines.Timeline.
			Object.Destroy((Dalvevio.Unity.Timelines.Timeline)mInner);
		}

		private ITimeline mInner;

		/// <summary>
		/// The reference is stored as given, with no null check.
		/// </summary>
		public LoggingTimelineDecorator(ITimeline inner)
		{
			mInner = inner;
		}
	}
}

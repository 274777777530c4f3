/*
 * Fluent helpers for building visualization queues. Each method enqueues onto the queue it extends
 * and returns that same queue, so calls chain. The single-item Then drops null, and the other
 * helpers route through it.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
	public static class VisualizationQueueExtensions
	{
		public static IVisualizationQueue ThenDo(this IVisualizationQueue self, Action action)
		{
			self.Then(new ActionAsVisualizationItem(action));
			return self;
		}

		public static IVisualizationQueue ThenIf(this IVisualizationQueue self, bool condition, IVisualizationItem item)
		{
			if (condition)
				self.Then(item);

			return self;
		}

		/// <summary>
		/// The creator runs only when the condition holds. The item overload, by contrast, has its
		/// argument built before the call.
		/// </summary>
		public static IVisualizationQueue ThenIf(this IVisualizationQueue self, bool condition, Func<IVisualizationItem> itemCreator)
		{
			if (condition)
				self.Then(itemCreator());

			return self;
		}

		public static IVisualizationQueue ThenIf(this IVisualizationQueue self, bool condition, Action action)
		{
			if (condition)
				self.ThenDo(action);

			return self;
		}

		public static IVisualizationQueue Then(this IVisualizationQueue self, IVisualizationItem item)
		{
			if (item != null)
				self.Enqueue(item);

			return self;
		}

		public static IVisualizationQueue Then(this IVisualizationQueue self, IEnumerable<IVisualizationItem> items)
		{
			if (items == null)
				return self;

			// Null entries inside the sequence are skipped by the single-item Then.
			foreach (var item in items)
				self.Then(item);

			return self;
		}

		/// <summary>
		/// The item is created only when the queue executes the lazy wrapper.
		/// </summary>
		public static IVisualizationQueue ThenLazy(this IVisualizationQueue self, Func<IVisualizationItem> createFunc, string debugHint)
		{
			self.Then(new LazyVisualizationItem(createFunc, debugHint));
			return self;
		}
	}
}

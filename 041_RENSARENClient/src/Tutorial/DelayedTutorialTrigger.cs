/*
 * Holds a trigger id, an arbitrary context object and a finish callback, all fixed at
 * construction.
 */
namespace RENSAREN.Client.Tutorial {
	using System;

	public class DelayedTutorialTrigger {
		public readonly ulong Id;

		public readonly object Context;

		public readonly Action FinishCallback;

		public DelayedTutorialTrigger(ulong id, object context, Action finishCallback) {
			this.Id = id;
			this.Context = context;
			this.FinishCallback = finishCallback;
		}
	}
}

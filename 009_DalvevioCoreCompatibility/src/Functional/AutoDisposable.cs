/*
 * Wraps an action as an IDisposable and runs it on every Dispose call, so a using block runs the
 * action at its end.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.Core.Compatibility.Functional
{
	public sealed class AutoDisposable : IDisposable
	{
		private readonly Action mAction;

		public AutoDisposable([NotNull] Action action)
		{
			if (action == null) throw new ArgumentNullException("action");
			mAction = action;
		}

		public void Dispose()
		{
			mAction();
		}
	}
}

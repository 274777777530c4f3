/*
 * Holds listeners of any type in one list. Send uses OfType to pick those that are a T, in
 * registration order, and passes them with the action to Apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;

namespace RENSAREN.Core.Compatibility.Observing
{
	public class ChangeObserver : IChangeObserver
	{
		private readonly List<object> mListeners = new List<object>();

		public void Dispose()
		{
			mListeners.Clear();
		}

		public void Register<T>(T changeListener)
		{
			mListeners.Add(changeListener);
		}

		public void Send<T>(Action<T> sendFunction)
		{
			mListeners.OfType<T>().Apply(sendFunction);
		}
	}
}

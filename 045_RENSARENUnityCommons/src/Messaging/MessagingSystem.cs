/*
 * Routes each message to the receivers registered under the exact compile-time type argument used
 * to send it. Register and Unregister keep a per-type list of delegates. SendMessage invokes a
 * snapshot of that list and logs each receiver's exception without stopping the rest. A type with
 * no receivers only logs a warning.
 */
using System;
using System.Collections.Generic;
using System.Text;

using RENSAREN.UnityCommons.Interfaces.Messaging;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.UnityCommons.Messaging
{
	/// <summary>
	/// The messaging system sends messages to receivers
	/// </summary>
	public class MessagingSystem : IMessagingSystem
	{
		#region Instance variables

		/// <summary>
		/// Maps a message type to its receivers in registration order; a key exists only while its
		/// list is non-empty, because Unregister drops emptied lists.
		/// </summary>
		private readonly Dictionary<Type, List<Delegate>> mRegistry;

		#endregion

		/// <summary>
		/// Create a new MessagingSystem instance.
		/// </summary>
		public MessagingSystem()
		{
			mRegistry = new Dictionary<Type, List<Delegate>>();
		}

		#region IMessagingSystem implementation

		public void Register<T>(Action<T> receiverMethod) where T : class
		{
			if (!mRegistry.ContainsKey(typeof (T)))
			{
				mRegistry.Add(typeof (T), new List<Delegate>());
			}

			// Delegate equality compares target and method, so the same method on the same object
			// counts as a duplicate.
			if (mRegistry[typeof (T)].Contains(receiverMethod))
				throw new InvalidOperationException("Cannot register a delegate twice in the messaging system");

			mRegistry[typeof (T)].Add(receiverMethod);
		}

		public void Unregister<T>(Action<T> receiverMethod) where T : class
		{
			List<Delegate> delegates;

			if (mRegistry.TryGetValue(typeof (T), out delegates))
			{
				delegates.Remove(receiverMethod);

				if (delegates.Count == 0)
					mRegistry.Remove(typeof (T));
			}
		}

		public void SendMessage<T>(T message) where T : class
		{
			if (!mRegistry.ContainsKey(typeof (T)))
			{
				Logger.Warning("MessagingSystem.SendMessage(): Message of type {0} is not consumed.", typeof(T));
				return;
			}

			// The copy lets a receiver register or unregister during dispatch without breaking the
			// loop.
			var delegates = mRegistry[typeof (T)].ToArray();
			foreach (var d in delegates)
			{
				try
				{
					d.DynamicInvoke(message);
				}
				catch (Exception ex)
				{
					Logger.Error(ex.ToString());
				}
			}
		}

		public string GenerateDebugOutput()
		{
            var sb = new StringBuilder(string.Empty);
			foreach (var item in mRegistry)
			{
				sb.Append(string.Format("\n Type: {0}", item.Key.Name));
				foreach(var d in item.Value)
				{
					sb.Append(string.Format("\n -{0}.{1}", d.Target, d.Method.Name));
				}
			}
			return sb.ToString();
		}

		#endregion
	}
}

/*
 * Routes messages to receivers registered per message type. Register and Unregister maintain a
 * delegate list for each type, and SendMessage calls every delegate in the list for the type the
 * message was sent as. The key is the type argument T, not the runtime type, so a message sent as
 * a base type reaches only receivers registered for that base type. A type has an entry only while
 * it has at least one receiver.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RENSAREN.Core.Compatibility.Logging;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Messaging
{
    public class MessagingSystem : IMessagingSystem
    {
        #region class variables and properties

        /// <summary>
        /// Maps each message type to its receivers in registration order; each list holds
        /// Action&lt;T&gt; for its key's T.
        /// </summary>
        private readonly Dictionary<Type, List<Delegate>> mRegistry;

        public MessagingSystem()
        {
            mRegistry = new Dictionary<Type, List<Delegate>>();
        }
        #endregion

        #region interface implementations

        public void Register<T>(Action<T> receiverMethod) where T : class
        {
            if (!mRegistry.ContainsKey(typeof (T)))
            {
                mRegistry.Add(typeof (T), new List<Delegate>());
            }
            // Delegates compare equal when they share target and method, so registering the same
            // instance method twice throws.
            if (mRegistry[typeof (T)].Contains(receiverMethod))
            {
                throw new InvalidOperationException("Cannot register a delegate twice in the messaging system");
            }
            mRegistry[typeof (T)].Add(receiverMethod);
        }

        public void Unregister<T>(Action<T> receiverMethod) where T : class
        {
            if (!mRegistry.ContainsKey(typeof (T)))
            {
                throw new InvalidOperationException("Cannot unregister an unknown type from messaging system");
            }
            if (!mRegistry[typeof (T)].Remove(receiverMethod))
            {
                throw new InvalidOperationException("Unable to remove unknown delegate from messaging system");
            }
            // Dropping the emptied entry makes a later SendMessage for this type log the
            // not-consumed warning and a later Unregister throw the unknown-type error.
            if (mRegistry[typeof (T)].Count == 0)
            {
                mRegistry.Remove(typeof (T));
            }
        }

        public void SendMessage<T>(T message) where T : class
        {
            if (!mRegistry.ContainsKey(typeof (T)))
            {
                Logger.Default.Warning("Message of type {0} is not consumed.", typeof (T));
                return;
            }
            // A receiver that throws has its error logged, not rethrown, and the remaining ones
            // still get the message.
            foreach (var receiver in mRegistry[typeof (T)].ToArray())
            {
                try
                {
                    // The loop runs over a copy of the list, so a receiver that registers or
                    // unregisters during dispatch does not disturb the iteration; DynamicInvoke
                    // wraps a receiver's exception in TargetInvocationException, and that wrapper
                    // is what gets logged.
                    receiver.DynamicInvoke(message);
                }
                catch (Exception e)
                {
                    Logger.Default.Error(e.ToString());
                }
            }
        }

        public string GenerateDebugOutput()
        {
            var sb = new StringBuilder(string.Empty);
            foreach (var pair in mRegistry)
            {
                sb.Append(string.Format("\n Type: {0}", pair.Key.Name));
                foreach (var del in pair.Value)
                {
                    // Static methods have no target, so their line shows only the dot and the
                    // method name.
                    sb.Append(string.Format("\n -{0}.{1}", del.Target, del.Method.Name));
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}

/*
 * Buffers actions aimed at a receiver of type T until one is set, then replays them in arrival
 * order. The queue, the receiver and the skip flag are all guarded by mLock. ExecuteOrQueue drops
 * actions while skipping, queues them while no receiver is set, and otherwise runs them at once
 * outside the lock. SetActionReceiver drains the queue under the lock. SkipActions and
 * ResetForNextReceiver both clear the receiver and the queue, and differ only in whether later
 * actions are dropped.
 */
using System;
using System.Collections.Generic;

using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.APlayIntegration.CommunicationObjects {
	public class ActionQueue<T> : IActionQueue<T> where T : class {
		private readonly Object mLock = new object();


		private readonly Queue<Action<T>> mQueuedActions = new Queue<Action<T>>();


		private bool mSkipIncomingActions;


		private T mUpdateReceiver;


		public int CachedCount {
			get {
				lock (mLock) {
					return mQueuedActions.Count;
				}
			}
		}

		public bool IsReceiverSet {
			get {
				lock (mLock) {
					return mUpdateReceiver != null;
				}
			}
		}

		public void SetActionReceiver(T hubCommunicationAdapter) {
			lock (mLock) {
				mUpdateReceiver = hubCommunicationAdapter;

				while (mQueuedActions.Count > 0) {
					Action<T> queuedAction = mQueuedActions.Dequeue();
					ExecuteAndHandleException(queuedAction);
				}
			}
		}


		public void SkipActions() {
			lock (mLock) {
				mUpdateReceiver = null;
				mSkipIncomingActions = true;
				mQueuedActions.Clear();
			}
		}

		public void ResetForNextReceiver() {
			lock (mLock) {
				mUpdateReceiver = null;
				mSkipIncomingActions = false;
				mQueuedActions.Clear();
			}
		}

		public void ExecuteOrQueue(Action<T> action) {
			lock (mLock) {
				if (mSkipIncomingActions) {
					return;
				}

				if (mUpdateReceiver == null) {
					mQueuedActions.Enqueue(action);
					return;
				}
			}

			ExecuteAndHandleException(action);
		}

		/// <summary>
		/// Exceptions thrown by an action are logged and swallowed, so one failing action does not
		/// stop the drain loop in SetActionReceiver.
		/// </summary>
		private void ExecuteAndHandleException(Action<T> action) {
			try {
				action.Invoke(mUpdateReceiver);
			} catch (Exception e) {
				Logger.Default.Error(e.ToString());
			}
		}
	}
}

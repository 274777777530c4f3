/*
 * Floating texts are queued and released into the active list one at a time. A new text is
 * released only when the list is empty or its newest entry is older than half a second. Add builds
 * the NGUI label under this object right away. Update animates every active entry and destroys an
 * entry's label object once its Time passes its Duration.
 */
using System.Collections.Generic;
using System.Linq;

using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.FloatingText
{
	public class FloatingTextManager : MonoBehaviour
	{
		readonly Queue<FloatingTextEntry> mNewFloatingTexts = new Queue<FloatingTextEntry>();
		readonly LinkedList<FloatingTextEntry> mActiveFloatingTexts = new LinkedList<FloatingTextEntry>();
		readonly List<FloatingTextEntry> mGarbageList = new List<FloatingTextEntry>();

		public UIFont Font { private get; set; }

		public void Add(FloatingTextEntry entry)
		{
			entry.Time = 0;
			entry.Label = NGUITools.AddWidget<UILabel>(gameObject);
			entry.Label.text = entry.Text;
			entry.Label.effectStyle = UILabel.Effect.Outline;
			entry.Label.font = Font;
			entry.Label.cachedTransform.localScale = new Vector3(.01f, .01f, .01f);
			entry.Label.cachedTransform.localPosition = Vector3.zero;
			entry.Label.gameObject.SetActive(true);
			entry.Label.enabled = true;

			mNewFloatingTexts.Enqueue(entry);
		}

		void Update()
		{
			// AddFirst keeps the newest entry at the head. So First() gives the age of the most
			// recent release, and that age sets the half-second spacing.
			if (mActiveFloatingTexts.Count == 0 || mActiveFloatingTexts.First().Time > .5f)
			{
				if (mNewFloatingTexts.Count != 0)
				{
					FloatingTextEntry newFloatingText = mNewFloatingTexts.Dequeue();
					mActiveFloatingTexts.AddFirst(newFloatingText);
				}
			}

			foreach (FloatingTextEntry floatingText in mActiveFloatingTexts)
			{
				floatingText.Update(Time.deltaTime);

				if (floatingText.Time > floatingText.Duration)
				{
					mGarbageList.Add(floatingText);
				}
			}

			// Removal happens in a second loop because changing the LinkedList inside its own
			// foreach throws InvalidOperationException.
			foreach (FloatingTextEntry oldFloatingText in mGarbageList)
			{
				mActiveFloatingTexts.Remove(oldFloatingText);
				DestroyImmediate(oldFloatingText.Label.gameObject);
			}
			mGarbageList.Clear();
		}

		void OnDisable()
		{
			// Disabling empties the active list. Queued entries stay until OnEnable.
			foreach (FloatingTextEntry floatingText in mActiveFloatingTexts)
			{
				DestroyImmediate(floatingText.Label);
			}
			mActiveFloatingTexts.Clear();
		}

		void OnEnable()
		{
			// Re-enabling clears the queue, so texts added while the manager was disabled are
			// never shown.
			foreach (FloatingTextEntry newFloatingText in mNewFloatingTexts)
			{
				DestroyImmediate(newFloatingText.Label);
			}
			mNewFloatingTexts.Clear();
		}
	}
}

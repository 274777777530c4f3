using System;
using UnityEngine;

namespace RENSAREN.Client.UIController.MenuUI
{
	/// <summary>
	/// Scrolls the credits content upwards at a fixed speed. The run ends once the content has
	/// moved its own height past the start position; mFinishCallback is then called.
	/// </summary>
	public class EasyEndCredits : MonoBehaviour, IEasyEndCredits
	{
		public RectTransform Content;
		public float ScrollSpeed = 50f;
		public Action mFinishCallback;

		private Vector2 mStartPosition;
		private float mScrolled;
		private bool mPaused;

		public bool IsPlaying { get; private set; }

		/// <summary>
		/// Without a content object the scene's own transform is scrolled.
		/// </summary>
		private RectTransform ScrolledTransform
		{
			get { return Content != null ? Content : transform as RectTransform; }
		}

		public void Play()
		{
			mStartPosition = ScrolledTransform.anchoredPosition;
			mScrolled = 0f;
			mPaused = false;
			IsPlaying = true;
		}

		/// <summary>
		/// Stop puts the content back to where Play found it and calls no callback.
		/// </summary>
		public void Stop()
		{
			if (!IsPlaying)
			{
				return;
			}
			IsPlaying = false;
			ScrolledTransform.anchoredPosition = mStartPosition;
		}

		public void Pause()
		{
			mPaused = true;
		}

		public void Resume()
		{
			mPaused = false;
		}

		private void Update()
		{
			if (!IsPlaying || mPaused)
			{
				return;
			}

			mScrolled += ScrollSpeed * Time.deltaTime;
			ScrolledTransform.anchoredPosition = mStartPosition + new Vector2(0f, mScrolled);
			// The callback runs while IsPlaying is still true, so a listener can still Stop the run.
			if (mScrolled >= ScrolledTransform.rect.height)
			{
				mFinishCallback?.Invoke();
				IsPlaying = false;
			}
		}
	}
}

/*
 * Scrolls the camera while the mouse stays in a band of width mBorderSize along the window edges,
 * once a delay has passed. Each Update resets the nested timer while the mouse is inside the inner
 * rectangle and otherwise feeds it t. When the timer's value is no longer negative, the camera
 * moves along its right and forward directions. That movement is the rectangle's per-axis
 * direction, scaled by sensitivity and the timer's time.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

namespace RENSAREN.UnityCommons.Visualization.Camera
{
	public class BorderScrollingModule : ICameraControllerModule, IDisposable
	{
		private readonly IUnityCameraController mCameraController;
		private readonly IUnityWindowUtility mUnityWindowUtility;
		private readonly float mSensitivity;
		private readonly float mBorderSize;
		private readonly DelayedTimeValue mDelayedTimeValue;

		public bool Enabled { get; set; }

		public BorderScrollingModule(IUnityCameraController cameraController, IUnityWindowUtility unityWindowUtility, float sensitivity, float borderSize, float delay)
		{
			mCameraController = cameraController;
			mUnityWindowUtility = unityWindowUtility;
			mSensitivity = sensitivity;
			mBorderSize = borderSize;
			mDelayedTimeValue = new DelayedTimeValue(delay);

			Enabled = true;
		}

		/// <summary>
		/// Returns null when nothing moved and 3 after a move.
		/// </summary>
		public float? Update(float t)
		{
			if (!Enabled || !mUnityWindowUtility.IsValid)
				return null;

			var rect = new Rectangle(Border, mUnityWindowUtility.WindowSize - Border);

			// Returning inside resets the delay, so each new entry into the band waits the full
			// delay again.
			if (rect.IsInRectange(mUnityWindowUtility.MousePosition))
			{
				mDelayedTimeValue.Reset();
				return null;
			}

			mDelayedTimeValue.Update(t);

			if (mDelayedTimeValue.IsExceeded())
				return null;

			Vector2D directionVector = rect.GetDirection(mUnityWindowUtility.MousePosition);
			Vector2D movementVector = (directionVector * mSensitivity) * mDelayedTimeValue.GetTime();

			mCameraController.MoveSmoothed(movementVector.X * mCameraController.RightDirection +
										   movementVector.Y * mCameraController.ForwardDirection);
			return 3f;
		}

		/// <summary>
		/// Drops any delay progress so the next border entry starts from zero.
		/// </summary>
		public void Cancel(float t)
		{
			mDelayedTimeValue.Reset();
		}

		private Vector2D Border => new Vector2D(mBorderSize, mBorderSize);

		public void Dispose()
		{
		}

		private class Rectangle
		{
			private readonly Vector2D mLeftUpperCorner;
			private readonly Vector2D mRightLowerCorner;

			public Rectangle(Vector2D leftUpperCorner, Vector2D rightLowerCorner)
			{
				mLeftUpperCorner = leftUpperCorner;
				mRightLowerCorner = rightLowerCorner;
			}

			/// <summary>
			/// Each axis gives 1 past the far corner, -1 before the near one and 0 between, so a
			/// window corner yields a diagonal such as (1, -1).
			/// </summary>
			public Vector2D GetDirection(Vector2D point)
			{
				float x = point.X > mRightLowerCorner.X ? 1 : (point.X < mLeftUpperCorner.X ? -1f : 0f);
				float y = point.Y > mRightLowerCorner.Y ? 1 : (point.Y < mLeftUpperCorner.Y ? -1f : 0f);
				return new Vector2D(x, y);
			}

			/// <summary>
			/// Strict comparisons put points exactly on an edge into the border band.
			/// </summary>
			public bool IsInRectange(Vector2D point)
			{
				return
					point.X > mLeftUpperCorner.X &&
					point.X < mRightLowerCorner.X &&
					point.Y > mLeftUpperCorner.Y &&
					point.Y < mRightLowerCorner.Y;
			}
		}

		private class DelayedTimeValue
		{
			private readonly float mDelay;
			private float? mTimeSinceFirstDetectedBorder;
			private bool mWasInBorder;

			public DelayedTimeValue(float delay)
			{
				mDelay = delay;
			}

			/// <summary>
			/// The first call starts at t minus the delay, and later calls add t until GetTime is
			/// read. After that the value is just the latest t. With delay 0.5 and t 0.2 per frame
			/// the values are -0.3, -0.1, then 0.1 (the first move), then 0.2.
			/// </summary>
			public void Update(float t)
			{
				if (!mTimeSinceFirstDetectedBorder.HasValue)
					mTimeSinceFirstDetectedBorder = t - mDelay;
				else if (!mWasInBorder)
					mTimeSinceFirstDetectedBorder += t;
				else
					mTimeSinceFirstDetectedBorder = t;
			}

			public void Reset()
			{
				mTimeSinceFirstDetectedBorder = null;
				mWasInBorder = false;
			}

			/// <summary>
			/// True while the delay is not yet used up, meaning the value is negative.
			/// </summary>
			public bool IsExceeded()
			{
				return mTimeSinceFirstDetectedBorder.HasValue && mTimeSinceFirstDetectedBorder.Value < 0;
			}

			public float GetTime()
			{
				// Switches Update from accumulating to taking the per-frame t.
				mWasInBorder = true;
				return mTimeSinceFirstDetectedBorder.Value;
			}
		}
	}
}

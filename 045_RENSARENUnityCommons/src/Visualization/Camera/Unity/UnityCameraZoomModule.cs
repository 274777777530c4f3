/*
 * Holds a normalized zoom value that maps linearly between a minimum and a maximum zoom position.
 * Smoothed requests set a pending amount, and Update eases that amount in by a fixed fraction per
 * call.
 */
using System;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Camera.Unity
{
	public class UnityCameraZoomModule : IUnityCameraZoomModule
	{
		private readonly float mZoomSmoothingFactor;
		private readonly Vector3 mMinimumZoomPosition;
		private readonly Vector3 mMaximumZoomPosition;
		private float mAccumulatedZoom;
		/// <summary>
		/// Normalized zoom, where 0 maps to the minimum position and 1 to the maximum.
		/// </summary>
		private float mZoom;

		public UnityCameraZoomModule(float zoomSmoothingFactor, Vector3 minimumZoomPosition, Vector3 maximumZoomPosition,
			float startZoom)
		{
			mZoom = startZoom;
			mZoomSmoothingFactor = zoomSmoothingFactor;
			mMinimumZoomPosition = minimumZoomPosition;
			mMaximumZoomPosition = maximumZoomPosition;
		}

		public Vector3 CurrentZoom
		{
			// Linear interpolation: for example, zoom 0.25 between (0,0,0) and (0,0,20) gives
			// (0,0,5).
			get { return mMinimumZoomPosition + mZoom*(mMaximumZoomPosition - mMinimumZoomPosition); }
		}

		public float ProjectedZoom
		{
			get { return mZoom + mAccumulatedZoom; }
		}

		public void ZoomBySmoothed(float amount)
		{
			var goalZoom = mZoom + mAccumulatedZoom;
			// Clamps the final target rather than the step: from a goal of 0.9, an amount of 0.3
			// is clamped to 1, so only 0.1 is added.
			var clampedZoom = Math.Max(Math.Min(goalZoom + amount, 1), 0);
			var zoomOffset = clampedZoom - goalZoom;
			mAccumulatedZoom += zoomOffset;
		}

		public void ZoomToSmoothed(float targetAmount)
		{
			// The target is clamped to 0..1 and replaces any pending zoom.
			mAccumulatedZoom = Math.Min(Math.Max(targetAmount, 0), 1) - mZoom;
		}

		public void Update(float delta)
		{
			var injection = mAccumulatedZoom*mZoomSmoothingFactor;
			mZoom += injection;
			mAccumulatedZoom -= injection;
		}
	}
}

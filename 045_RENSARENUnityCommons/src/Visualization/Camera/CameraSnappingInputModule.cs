/*
 * Snaps the camera's heading to one of a configured set of angles. Snap input picks a behavior:
 * nearest, clockwise or counterclockwise. The next enabled Update measures the current heading,
 * takes the angle that behavior ranks first, calls SnapTo and returns to idle. A second entry
 * point snaps straight to the angle preferred by a given player index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

namespace RENSAREN.UnityCommons.Visualization.Camera
{
    public class CameraSnappingInputModule : ICameraInputSubmodule, IDisposable
    {
        #region Fields

        /// <summary>
        /// Configured angles converted to radians and sorted ascending; the degree list is kept
        /// beside it for the player lookup.
        /// </summary>
        private readonly IList<float> mSnapAngles;
        private readonly IUnityCameraController mCameraController;
        private readonly IInputMapping mInput;
        private readonly List<CameraSnapAngle> mSnapAnglesInDegrees;
        private ASnapBehavior mCurrentSnapBehavior = SnapBehaviorIdle.Instance;
        public bool Enabled { get; set; }

        #endregion Fields

        #region Constructors

        public CameraSnappingInputModule(IUnityCameraController cameraController, IInputMapping input, IEnumerable<CameraSnapAngle> snapAnglesInDegrees)
        {
            mCameraController = cameraController;
            mInput = input;
            mSnapAnglesInDegrees = snapAnglesInDegrees.ToList();
            mSnapAngles = OrderAndConvertToRadians(mSnapAnglesInDegrees);
            mInput.OnCameraSnap += SetSnapDirection;
            Enabled = true;
        }

        private static IList<float> OrderAndConvertToRadians(IEnumerable<CameraSnapAngle> snapAnglesInDegrees)
        {
            return snapAnglesInDegrees.Select(a => a.ToRadians()).OrderByAotCompatible(v => v).ToList();
        }

        #endregion Constructors

        #region Methods

        public void SetSnapDirection(object sender, DragEventArgs e)
        {
            // A zero delta selects the nearest angle; a delta equal to neither direction constant
            // leaves the current behavior unchanged.
            if (e.Delta == Vector2D.Zero) mCurrentSnapBehavior = SnapBehaviorNearest.Instance;
            else if (e.Delta == DragEventArgs.Clockwise) mCurrentSnapBehavior = SnapBehaviorClockwise.Instance;
            else if (e.Delta == DragEventArgs.CounterClockwise) mCurrentSnapBehavior = SnapBehaviorCounterClockwise.Instance;
        }

        public bool Update(float t)
        {
            if (Enabled == false || mCurrentSnapBehavior is SnapBehaviorIdle) return false;
            var forwardDir = mCameraController.ForwardDirection.ToVector3();
            var snapAngle = CalculateSnapDirection(forwardDir);
            mCameraController.SnapTo(snapAngle);
            // Returning to idle means each snap request causes exactly one SnapTo.
            mCurrentSnapBehavior = SnapBehaviorIdle.Instance;
            return true;
        }

        private float CalculateSnapDirection(UnityEngine.Vector3 cameraForwardDirection)
        {
            // The heading is the forward direction projected onto the XZ plane and measured
            // clockwise from Vector2D.Right.
            var currentAngle = Vector2D.CalculateAngle(Vector2D.Right, new Vector2D(cameraForwardDirection.x, cameraForwardDirection.z), RENSAREN.Core.Compatibility.Math.RotationType.ClockWise);

            // Sorts the angles by the behavior's delta from the current heading and takes the
            // smallest one; First throws when no angles were configured.
            return mSnapAngles.OrderByAotCompatible(d => mCurrentSnapBehavior.CalculateDeltaAngle(currentAngle, d)).ToList().First();
        }

        public void Dispose()
        {
            mInput.OnCameraSnap -= SetSnapDirection;
        }

        public void SetSnapDirection(int playerIndex)
        {
            // Snaps at once, without waiting for Update or changing the pending behavior; when
            // several angles share the index, the first in configuration order wins.
            if (mSnapAnglesInDegrees.Any(s => s.PreferredPlayerIndex == playerIndex))
            {
                var snapAngle = mSnapAnglesInDegrees.First(s => s.PreferredPlayerIndex == playerIndex);
                mCameraController.SnapTo(snapAngle.ToRadians());
            }
            else
            {
                Logger.Warning("Unable to snap to preferred cameraAngle, because it is not defined!");
            }
        }
        #endregion Methods
    }
}

/*
 * Read-only camera tuning values. They cover movement speeds per input source, drag, rotation,
 * zoom and pitch limits, and transition times. They also cover depth-of-field and fog ranges,
 * magnet and slow-down zones, the raycast layer mask and the adjustment switches. The interface is
 * excluded from coverage by attribute.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.ScriptableObjects
{
    [IgnoreForCoverage]
    public interface ICameraConfigurationScriptableObject
    {
        float HeightAdjustmentTime { get; }
        AnimationCurve InterpolationCurve { get; }
        float MovementSpeedKeyboard { get; }
        float MovementSpeedController { get; }
        float MovementSpeedCameraController { get; }
        float MovementSpeedMetaGameplay { get; }
        AnimationCurve ControllerSpeedInterpolationCurve { get; }

		float DragSpeed { get; }
		float RotationSteps { get; }
		bool UseRotationBounds { get; }
		float MaxRotationOffset { get; }
		float RotationSpeed { get; }
		float RotationSpeedMouse { get; }
		float RotationTime { get; }
		/// <summary>
		/// ZoomExtends and PitchExtends each hold a pair of values in a Vector2, as do the
		/// depth-of-field and fog settings below.
		/// </summary>
		Vector2 ZoomExtends { get; }
		float ZoomSpeed { get; }
		float ZoomTime { get; }
		Vector2 PitchExtends { get; }
		AnimationCurve PitchExtendsInterpolationCurve { get; }
		float PositionTransitionTime { get; }

		Vector2 DoFAperture { get; }
		Vector2 DoFFocalLength { get; }
		Vector2 FogStartDistance { get; }

		/// <summary>
		/// CameraMagnet and CameraSlowDown are switches, each followed by the strength or factor
		/// and the sizes that go with it.
		/// </summary>
		bool CameraMagnet { get; }
		float MagnetStrength { get; }
		float MagnetSize { get; }
		float MagnetCoreSize { get; }

		bool CameraSlowDown { get; }
		float SlowDownFactor { get; }
		float SlowDownSize { get; }

		LayerMask RaycastLayerMask { get; }

		float OriginalFrustumSize { get; }
		bool UseRotationAdjustment { get; }
		bool UseZoomAdjustment { get; }
		bool CheckTargetPositionForVisibility { get; }
    }
}

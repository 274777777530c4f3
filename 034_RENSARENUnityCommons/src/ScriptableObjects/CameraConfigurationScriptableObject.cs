/*
 * Holds camera tuning values as a Unity asset that is made in the editor and shared by reference.
 * Each value is a serialized field with an inspector default and a matching property, and every
 * property except MovementSpeedMetaGameplay can also write the value. Callers hold the same asset
 * instance, so a value written through a setter is seen by every other holder of that asset. No
 * logic runs here; what the values mean is decided by the code that reads them.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.ScriptableObjects
{
    /// <summary>
    /// Adds the type to the Assets &gt; Create menu at the given path, so instances are made as
    /// project assets rather than in code.
    /// </summary>
    [CreateAssetMenu(menuName = "JAN/CameraConfiguration")]
    [IgnoreForCoverage]
    public class CameraConfigurationScriptableObject : ScriptableObject, ICameraConfigurationScriptableObject
    {
        /// <summary>
        /// A Header draws its heading above the field it is attached to, and every field up to the
        /// next Header appears under it whatever its name, so this group holds the depth-of-field
        /// values, the drag speed and the fog distance.
        /// </summary>
        [Header("Depth of Field/Fog")]
        [SerializeField]
        private Vector2 mDoFAperture = new Vector2(0.3f, 1.7f);

        /// <summary>
        /// Every Vector2 default in this class has x below y: (0.3, 1.7), (60, 180), (6, 18), (0,
        /// 90) and (3, 15).
        /// </summary>
        [SerializeField]
        private Vector2 mDoFFocalLength = new Vector2(60, 180);

        [SerializeField]
        private float mDragSpeed = 1f;

        [SerializeField]
        private Vector2 mFogStartDistance = new Vector2(6f, 18f);

        /// <summary>
        /// Because they come before the next Header, the interpolation curve, the rotation offset
        /// and the camera-controller and controller movement speeds are also listed under this
        /// heading.
        /// </summary>
        [Header("Height Offset")]
        [SerializeField]
        private float mHeightAdjustmentTime = 1f;

        /// <summary>
        /// AnimationCurve fields have no initializer, so their curves come only from what is
        /// serialized on the asset or assigned through the property.
        /// </summary>
        [SerializeField]
        private AnimationCurve mInterpolationCurve;

        [SerializeField]
        private float mMaxRotationOffset = 30f;

        [SerializeField]
        private float mMovementSpeedCameraController = 1;

        [SerializeField]
        private float mMovementSpeedController = 1f;

        [Header("Move")]
        [SerializeField]
        private float mMovementSpeedKeyboard = 1f;

        [SerializeField]
        private float mMovementSpeedMetaGameplay = 10f;

        [Header("Pitch (Zoom)")]
        [SerializeField]
        private Vector2 mPitchExtends = new Vector2(0f, 90f);

        [SerializeField]
        private AnimationCurve mPitchExtendsInterpolationCurve;

        /// <summary>
        /// This heading also covers both rotation speeds and the rotation-bounds flag, which follow
        /// it in declaration order.
        /// </summary>
        [Header("Automatic Movement")]
        [SerializeField]
        private float mPositionTransitionTime = 1f;

        [SerializeField]
        private float mRotationSpeed = 1f;

        [SerializeField]
        private float mRotationSpeedMouse = 1f;

        /// <summary>
        /// Starts false, because a bool field without an initializer defaults to false.
        /// </summary>
        [SerializeField]
        private bool mUseRotationBounds;

        /// <summary>
        /// Also groups the controller speed curve, which follows it.
        /// </summary>
        [Header("Rotation")]
        [SerializeField]
        private float mRotationSteps = 45f;

        [SerializeField]
        private float mRotationTime = 1f;

        [SerializeField]
        private AnimationCurve mControllerSpeedInterpolationCurve;

        [Header("Zoom")]
        [SerializeField]
        private Vector2 mZoomExtends = new Vector2(3f, 15f);

        [SerializeField]
        private float mZoomSpeed = 1f;

        [SerializeField]
        private float mZoomTime = 1f;

        /// <summary>
        /// These five fields are public, so they can be read and written directly as well as
        /// through their properties. mOriginalFrustumSize has no initializer and is 0 until it is
        /// set on the asset.
        /// </summary>
        [Header("Fit Source and Target into camera frustum")]
        [SerializeField]
        public LayerMask mRaycastLayerMask;

        [SerializeField]
        public float mOriginalFrustumSize;

        [SerializeField]
        public bool mUseRotationAdjustment;

        [SerializeField]
        [Tooltip("Requires usage of Rotation Adjustement.")]
        public bool mUseZoomAdjustment;
        
        [SerializeField]
        public bool mCheckTargetPositionForVisibility;

        /// <summary>
        /// Both gamepad helpers, the magnet and the slow-down, are enabled by default.
        /// </summary>
        [Header("Camera Gamepad Selection Support")]
        [SerializeField]
        private bool mCameraMagnet = true;

        [SerializeField]
        private float mMagnetStrength = 1.5f;

        [SerializeField]
        private float mMagnetSize = 0.25f;

        [SerializeField]
        [Tooltip("Cursor will only be magnetized until it is inside the core size and after that it won't be magnetized again until it leaves the magnet size area once. (Size is in Screen Space)")]
        private float mMagnetCoreSize = 30;

        [SerializeField]
        private bool mCameraSlowDown = true;

        [SerializeField]
        private float mSlowDownFactor = 0.25f;

        [SerializeField]
        private float mSlowDownSize = 0.5f;

        /// <summary>
        /// The properties read and write the backing fields directly, with no validation or
        /// clamping, so any range rule must be kept by the inspector values or by the callers.
        /// </summary>
        public float HeightAdjustmentTime { get { return mHeightAdjustmentTime; } set { mHeightAdjustmentTime = value; } }

        public AnimationCurve InterpolationCurve { get { return mInterpolationCurve; } set { mInterpolationCurve = value; } }

        public float MovementSpeedKeyboard { get { return mMovementSpeedKeyboard; } set { mMovementSpeedKeyboard = value; } }
        public float MovementSpeedController { get { return mMovementSpeedController; } set { mMovementSpeedController = value; } }
        public float MovementSpeedCameraController { get { return mMovementSpeedCameraController; } set { mMovementSpeedCameraController = value; } }
        public AnimationCurve ControllerSpeedInterpolationCurve { get { return mControllerSpeedInterpolationCurve; } set { mControllerSpeedInterpolationCurve = value; } }

        public float DragSpeed { get { return mDragSpeed; } set { mDragSpeed = value; } }

        public float RotationSteps { get { return mRotationSteps; } set { mRotationSteps = value; } }
        public bool UseRotationBounds { get { return mUseRotationBounds; } set { mUseRotationBounds = value; } }
        public float MaxRotationOffset { get { return mMaxRotationOffset; } set { mMaxRotationOffset = value; } }
        public float RotationSpeed { get { return mRotationSpeed; } set { mRotationSpeed = value; } }
        public float RotationSpeedMouse { get { return mRotationSpeedMouse; } set { mRotationSpeedMouse = value; } }
        public float RotationTime { get { return mRotationTime; } set { mRotationTime = value; } }

        public Vector2 ZoomExtends { get { return mZoomExtends; } set { mZoomExtends = value; } }
        public float ZoomSpeed { get { return mZoomSpeed; } set { mZoomSpeed = value; } }
        public float ZoomTime { get { return mZoomTime; } set { mZoomTime = value; } }

        public Vector2 PitchExtends { get { return mPitchExtends; } set { mPitchExtends = value; } }
        public AnimationCurve PitchExtendsInterpolationCurve { get { return mPitchExtendsInterpolationCurve; } set { mPitchExtendsInterpolationCurve = value; } }

        public float PositionTransitionTime { get { return mPositionTransitionTime; } set { mPositionTransitionTime = value; } }
        public Vector2 DoFAperture { get { return mDoFAperture; } set { mDoFAperture = value; } }
        public Vector2 DoFFocalLength { get { return mDoFFocalLength; } set { mDoFFocalLength = value; } }
        public Vector2 FogStartDistance { get { return mFogStartDistance; } set { mFogStartDistance = value; } }

        public bool CameraMagnet { get { return mCameraMagnet; } set { mCameraMagnet = value; } }
        public float MagnetStrength { get { return mMagnetStrength; } set { mMagnetStrength = value; } }
        public float MagnetSize { get { return mMagnetSize; } set { mMagnetSize = value; } }
        public float MagnetCoreSize { get { return mMagnetCoreSize; } set { mMagnetCoreSize = value; } }

        public bool CameraSlowDown { get { return mCameraSlowDown; } set { mCameraSlowDown = value; } }
        public float SlowDownFactor { get { return mSlowDownFactor; } set { mSlowDownFactor = value; } }
        public float SlowDownSize { get { return mSlowDownSize; } set { mSlowDownSize = value; } }
        /// <summary>
        /// The expression-bodied accessors from here on behave exactly like the block-bodied ones
        /// above.
        /// </summary>
        public LayerMask RaycastLayerMask { get => mRaycastLayerMask; set => mRaycastLayerMask = value; }
        public float OriginalFrustumSize { get => mOriginalFrustumSize; set => mOriginalFrustumSize = value; }
        public bool UseRotationAdjustment { get => mUseRotationAdjustment; set => mUseRotationAdjustment = value; }
        public bool UseZoomAdjustment { get => mUseZoomAdjustment; set => mUseZoomAdjustment = value; }
        public bool CheckTargetPositionForVisibility { get => mCheckTargetPositionForVisibility; set => mCheckTargetPositionForVisibility = value; }

        public float MovementSpeedMetaGameplay { get { return mMovementSpeedMetaGameplay; } }
    }
}

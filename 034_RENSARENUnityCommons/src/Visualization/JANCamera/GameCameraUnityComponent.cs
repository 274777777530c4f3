/*
 * Drives a scene's main camera. On wake it sizes the movement bounds from a grid object and,
 * depending on CameraBehaviour, builds a camera controller. On start it loads the shared camera
 * configuration and gives the controller its transforms, bounds, outline mesh and effects. Every
 * LateUpdate it derives pitch from the current zoom distance, optionally feeds debug keyboard and
 * mouse input to the controller, advances the controller and makes it follow the ground height. It
 * also converts screen positions to world positions for MouseDragger and answers viewport
 * visibility and border-scrolling queries.
 */
using System;
using System.Linq;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.ScriptableObjects;
using RENSAREN.UnityCommons.Visualization.Utilities;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.GameCamera;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using IRaycastResult = RENSAREN.UnityCommons.Visualization.Utilities.IRaycastResult;
using Physics = RENSAREN.UnityCommons.Visualization.Utilities.Physics;
using CameraConfigurationScriptableObject = RENSAREN.UnityCommons.ScriptableObjects.CameraConfigurationScriptableObject;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    [IgnoreForCoverage]
    public class GameCameraUnityComponent : MonoBehaviour, IGameCameraComponent
	{
		/// <summary>
		/// Chooses the controller built in Awake: GAME builds a UnityCameraController, FIXED builds
		/// a FixedUnityCameraController, and ACTION builds none, so every controller step is
		/// skipped.
		/// </summary>
		public enum CameraBehaviourType
		{
			GAME,
			ACTION,
			FIXED
		}

		public const float SpawnManagerAfterSpawnDelay = 1.0f;
		/// <summary>
		/// Static, so all instances share it; SetValues overwrites it with RootTransform's local
		/// yaw and passes it to the controller as OriginalRotation.
		/// </summary>
		public static float YAW_ORIGINAL = 0.0f;

		[Header( "General" )]
		public CameraBehaviourType			    	    CameraBehaviour;
		
		[Header( "Debug" )]
		[SerializeField]
		public bool		    						    DebugMode				= false;

		[Header( "Zoom" )]
		public Transform								DistanceTransform;
		public UnityEngine.Camera									GUICamera;
		
		private int		                    			mCurrentView			= 0;

		private MouseDragger							mMouseDragger;
		
		/// <summary>
		/// Non-null only while the right mouse button is held; holds last frame's mouse position so
		/// MouseDrag can form a per-frame delta.
		/// </summary>
		private Vector3?		                        mOldMousePositionDrag;
		/// <summary>
		/// Same as the drag field, but for the middle button, which rotates the camera.
		/// </summary>
		private Vector3?		                        mOldMousePositionRotation;
		private IUnityCameraController					mUnityCameraController;

		[Header( "Pitch (Zoom)" )]
		public Transform								PitchTransform;
		public Transform								RootTransform;
		
		[Header( "Camera Shake" )]
		public Transform								ShakeTransform;
		public Vector3				                    TargetPosition;
		public float                                    TargetZoom;
		
		[Header( "Height Offset" )]
		public Transform								YOffsetTransform;

        /// <summary>
        /// Static and null until SetValues loads it from Resources, so MouseDragSpeed and the debug
        /// input read nothing valid before then.
        /// </summary>
        public static ICameraConfigurationScriptableObject CameraConfiguration { get; private set; }

        public bool HasFocusPoint => GetCameraFocusPoint().Successful;

        /// <summary>
        /// Looked up through Camera.main on each access, so every query below works on whichever
        /// camera is currently tagged main.
        /// </summary>
        public UnityEngine.Camera Camera => UnityEngine.Camera.main;

        public Vector3 FocusPosition { get; set; }

		/// <summary>
		/// Default bounds of 0 to 40 on each axis, kept when no grid object is found; SetSize
		/// replaces them with the grid's width and height.
		/// </summary>
		public Vector2 XExtends = new Vector2(0.0f, 40.0f);
		public Vector2 ZExtends = new Vector2(0.0f, 40.0f);

		public float MouseDragSpeed => CameraConfiguration.DragSpeed;

        /// <summary>
        /// Returns the hit on the camera-plane layer if the ray meets it, otherwise the
        /// ground-plane hit, which can be null.
        /// </summary>
        public Vector3? GetWorldPositionFromScreenPosition( RENSAREN.Core.Compatibility.Math.Vector2D newPosition )
        {
			// Check if we are on the site view plane
            Ray        xRay = Camera.ScreenPointToRay( new Vector2( newPosition.X, newPosition.Y ) );
			RaycastResult siteViewPlaneHit = Physics.Instance.GetFirstRaycastHit( xRay.origin, xRay.direction, Layer.CameraPlane );
            if( !siteViewPlaneHit.Successful )
			{
				// If we are not on the site view plane, return the hit point on the ground plane
				return Physics.Instance.GetHitpointOnGroundPlane( xRay );
			}
			
			// If we are on the site view plane, return the hit point
			return siteViewPlaneHit.Position;
        }

		/// <summary>
		/// Intersects the screen ray with a horizontal plane at the given height, so a drag keeps
		/// the height of its start point; if the plane cannot be hit, it falls back to the ground
		/// plane.
		/// </summary>
		public Vector3? GetWorldPositionFromScreenPositionOnDragPlane( RENSAREN.Core.Compatibility.Math.Vector2D newPosition, float height )
        {
			Ray        ray   = Camera.ScreenPointToRay( new Vector2( newPosition.X, newPosition.Y ) );
			Plane      plane = new Plane( new Vector3( 0.0f, 1.0f, 0.0f ), new Vector3( 0.0f, height, 0.0f ) );

			float dist = 0.0f;
			// Plane.Raycast returns false when the ray is parallel to the plane or points away
			// from it.
			if( plane.Raycast( ray, out dist ) )
			{
				return ray.GetPoint( dist );
			}
			
			return Physics.Instance.GetHitpointOnGroundPlane( ray );
		}
	
		public bool IsWorldPositionVisible( Vector3 position, float ignoredScreenBorder )
        {
			return IsWorldPositionVisible ( position, ignoredScreenBorder, ignoredScreenBorder, ignoredScreenBorder, ignoredScreenBorder );
		}

		/// <summary>
		/// Margins are in viewport units (0 to 1). With left 0.1, a point at viewport x 0.05 gives
		/// 0.05 - 0.1 &lt; 0, so it counts as hidden.
		/// </summary>
		public bool IsWorldPositionVisible( Vector3 position, float left, float right, float top, float bottom )
		{
			Vector3    retV = Camera.WorldToViewportPoint( position );

			if( retV.x - left < 0 || retV.x + right > 1 )
			{
				return false;
			}
			
			if( retV.y - bottom < 0 || retV.y + top > 1 )
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Moves the camera to the projected XZ position, keeping its height (the vector's y maps
		/// to world z), tests visibility there and then restores the old position, so the test
		/// leaves the camera where it was.
		/// </summary>
		public bool IsProjectedWorldPositionVisible( Vector3 position, float left, float right, float top, float bottom, Vector2 projectedCamPosition )
		{
			Vector3 oldCamPosition = Camera.gameObject.transform.position;
			
			Camera.gameObject.transform.position = new Vector3( projectedCamPosition.x, oldCamPosition.y, projectedCamPosition.y );
			
			bool isVisible = IsWorldPositionVisible( position, left, right, top, bottom );
			
			Camera.gameObject.transform.position = oldCamPosition;

			return isVisible;
		}

		/// <summary>
		/// Builds the four far-plane frustum corners in camera-local space and turns them into
		/// world-oriented vectors with TransformVector, which applies rotation and scale but not
		/// position.
		/// </summary>
		public Vector3[] ProjectToPosition( Vector3 newCamPosition )
		{
			Vector3[] retV				= new Vector3[ 4 ];
			Vector3[] projectedRetValues = new Vector3[ 4 ];
			
			// Calculate the camera frustum
			Camera.CalculateFrustumCorners( new Rect(0f, 0f, 1f, 1f), Camera.farClipPlane, UnityEngine.Camera.MonoOrStereoscopicEye.Mono, retV);
			
			// Convert all frustum corners to world space 
			for( int i = 0 ; i < 4 ; i++ )
			{
				Vector3 hitPoint = Camera.transform.TransformVector( retV[ i ] );
				
				IsWorldPositionVisible( hitPoint, 0.0f );
				
				projectedRetValues[ i ] = hitPoint;
			}
			
			return projectedRetValues;
		}

		public bool IsScreenPositionAtWindowBorder( Vector2 position, float borderWidth = 15.0f )
		{
			return CameraBorderHelper.IsScreenPositionAtWindowBorder( position, Camera.pixelWidth, Camera.pixelHeight, borderWidth );
		}

		public float GetBorderSpeedPercentage( Vector2 position, float borderWidth = 15.0f )
		{
			return CameraBorderHelper.GetBorderSpeedPercentage( position, Camera.pixelWidth, Camera.pixelHeight, borderWidth );
		}

		/// <summary>
		/// Returns zero when the cursor is inside the border band; otherwise the helper derives the
		/// direction from the cursor's viewport position.
		/// </summary>
		public Vector2 GetBorderScrollingDirection( Vector2 position, float borderWidth = 15.0f )
		{
			if( !IsScreenPositionAtWindowBorder( position, borderWidth ) )
			{
				return Vector2.zero;
			}

			return CameraBorderHelper.GetExactScrollingDirection( Camera.ScreenToViewportPoint( position ) );
		}

		public IUnityCameraController GetCameraController()
		{
			return mUnityCameraController;
		}
		
		private void Awake()
		{
			// SetSize calls SetValues before any controller exists, so in that call only the
			// configuration load and the pitch step take effect; Start runs SetValues again to set
			// up the controller.
			SetSizeFromGridView();

			switch( CameraBehaviour )
			{
				case CameraBehaviourType.ACTION:
				{
					// No controller is created here, so LateUpdate skips the controller work for
					// this type.
					Debug.Log("No Controller for Action Camera Implemented.");
					break;
				}
				case CameraBehaviourType.FIXED:
				{
					mUnityCameraController = new FixedUnityCameraController
					{
						Camera = UnityEngine.Camera.main,
						UiCamera = GUICamera,
						CameraComponent = this
					};
					break;
				}
				case CameraBehaviourType.GAME:
				{
					mUnityCameraController = new UnityCameraController
					{
						Camera = UnityEngine.Camera.main,
						UiCamera = GUICamera,
						CameraComponent = this,
						FieldOfViewRenderer = GetComponentInChildren<IFieldOfViewRenderer>()
					};
					break;
				}
			}

			// Drag tracking starts with no button held; the dragger reads the screen-to-world
			// conversions of this component.
			mOldMousePositionDrag = null;
			mMouseDragger = new MouseDragger( this );
        }

		private void Start()
        {
			SetValues();
		}
        
        private void OnDestroy()
        {
			// Disposing and clearing the controller makes LateUpdate return early if it runs
			// again.
			if( mUnityCameraController != null )
			{
				mUnityCameraController.Dispose();
				mUnityCameraController = null;
			}
        }

		private void SetValues()
		{
			// Stored in the static property, so every instance reads the last configuration
			// loaded.
			CameraConfiguration = Resources.Load<CameraConfigurationScriptableObject>("CameraConfiguration");

			// Takes the first MeshOutlineEdges on the camera-plane layer; null when there is none.
			MeshOutlineEdges outlines = FindObjectsOfType<MeshOutlineEdges>().FirstOrDefault( s => s.gameObject.layer == Layer.CameraPlane.FirstLayerIndex );

			AdjustZoomPitchToBounds();

			YAW_ORIGINAL = RootTransform.localEulerAngles.y;

			if (mUnityCameraController != null)
			{
				mUnityCameraController.CameraConfiguration = CameraConfiguration;
				mUnityCameraController.CameraMeshOutline = outlines;
				// RootTransform serves as target, movement and yaw transform at once, so panning
				// and yaw rotate and move the same object.
				mUnityCameraController.CameraTarget = RootTransform; 
				mUnityCameraController.MovementTransform = RootTransform;
				mUnityCameraController.YawTransform = RootTransform;
				mUnityCameraController.YOffsetTransform = YOffsetTransform;
				mUnityCameraController.PitchTransform = PitchTransform;
				mUnityCameraController.DistanceTransform = DistanceTransform;
				mUnityCameraController.XExtends = XExtends;
				mUnityCameraController.ZExtends = ZExtends;
				mUnityCameraController.PostProcessing = GetComponentInChildren<IPostProcessingAccess>();
				mUnityCameraController.GlobalFog = GetComponentInChildren<IGlobalFogAccess>();
				mUnityCameraController.ShakeTransform = ShakeTransform;
				mUnityCameraController.OriginalRotation = YAW_ORIGINAL;
			}
		}

		/// <summary>
		/// Raises the zoom distance to the configured minimum if needed, maps it to 0..1 between
		/// ZoomExtends x and y, shapes it with the curve and lerps pitch. With ZoomExtends (10, 30)
		/// and distance 20, normalized is 0.5; a linear curve then gives pitch midway between
		/// PitchExtends x and y.
		/// </summary>
		private void AdjustZoomPitchToBounds()
		{
			if ( CameraConfiguration != null )
			{
				if( Mathf.Abs( DistanceTransform.localPosition.z ) < CameraConfiguration.ZoomExtends.x )
				{
					// Only the minimum is enforced here; the snap also resets the x and y offsets
					// to zero and puts the camera at negative z.
					DistanceTransform.localPosition = new Vector3( 0.0f, 0.0f, -CameraConfiguration.ZoomExtends.x );
				}
				float   zoom   = Mathf.Abs(DistanceTransform.localPosition.z);
				float   maxZoom = CameraConfiguration.ZoomExtends.y;

				float normalizedZoom = ( Mathf.Abs(DistanceTransform.localPosition.z) - CameraConfiguration.ZoomExtends.x ) / ( CameraConfiguration.ZoomExtends.y - CameraConfiguration.ZoomExtends.x );
				float normalizedZoomTransformed = CameraConfiguration.PitchExtendsInterpolationCurve.Evaluate( normalizedZoom );
				
				// Mathf.Lerp clamps its factor to 0..1, so a distance beyond the maximum still
				// yields at most PitchExtends.y.
				PitchTransform.localEulerAngles = new Vector3( Mathf.Lerp( CameraConfiguration.PitchExtends.x, CameraConfiguration.PitchExtends.y, normalizedZoomTransformed ), 0.0f, 0.0f );
			}
		}

        /// <summary>
        /// Pitch is recomputed every frame even without a controller; the controller advances
        /// before the height step, so the ground is sampled under this frame's position.
        /// </summary>
        private void LateUpdate()
        {
			if( DebugMode && mUnityCameraController != null )
			{
				DoDebugInputUpdates();
			}
			
			AdjustZoomPitchToBounds();

			if( mUnityCameraController == null )
			{
				return;
			}

			mUnityCameraController.Update( Time.deltaTime );
			
			UpdateHeight();
        }

		private void UpdateHeight()
        {
			// The sphere cast starts 50 units above the root and goes down, with radius 0.1,
			// against the camera-plane layer only.
			Ray ray						= new Ray( RootTransform.position + new Vector3( 0.0f, 50.0f, 0.0f ), Vector3.down );
			LayerMask cameraPlaneMask	= Layer.CameraPlane.GetMask();
			
			RaycastHit rayCastHit;
			if( UnityEngine.Physics.SphereCast( ray.origin, 0.1f, ray.direction, out rayCastHit, float.MaxValue, cameraPlaneMask ) )
			{
				// Without a hit the target height stays unchanged; with one, the controller eases
				// to the hit height over HeightAdjustmentTime.
				mUnityCameraController.MoveToTargetY( rayCastHit.point.y, CameraConfiguration.HeightAdjustmentTime );
			}
		}

        private IRaycastResult GetCameraFocusPoint()
        {
            // Casts along the camera's forward direction on the camera-plane layer; HasFocusPoint
            // reports whether this hits.
            return Physics.Instance.GetFirstRaycastHit( Camera.transform.position, Camera.transform.forward, Layer.CameraPlane );
        }

        private void DoDebugInputUpdates()
		{
			MouseDrag();

			// Normalizing keeps diagonal key movement as fast as straight movement; the move is
			// applied in the root's local space.
			mUnityCameraController.Move( new Vector3( UnityEngine.Input.GetAxis( "Horizontal" ), 0.0f, UnityEngine.Input.GetAxis( "Vertical" ) ).normalized * CameraConfiguration.MovementSpeedKeyboard, Space.Self );
			
			// The wheel axis is negated before it is passed to Zoom.
			mUnityCameraController.Zoom( UnityEngine.Input.GetAxis( "Mouse ScrollWheel" ) * -1.0f );
						
			Vector3 nextRotation = new Vector3( PitchTransform.localEulerAngles.x, YAW_ORIGINAL, 0.0f );
			
			if( UnityEngine.Input.GetKeyDown( KeyCode.Q ) )
			{
				// Q adds RotationSteps degrees of yaw and E subtracts them, each animated over
				// RotationTime.
				mUnityCameraController.RotateTo( mUnityCameraController.GetRotation() + new Vector3( 0.0f, CameraConfiguration.RotationSteps, 0.0f ), CameraConfiguration.RotationTime, () => 
				{ 
				} );
			}

			if( UnityEngine.Input.GetKeyDown( KeyCode.E ) )
			{
				mUnityCameraController.RotateTo( mUnityCameraController.GetRotation() + new Vector3( 0.0f, -CameraConfiguration.RotationSteps, 0.0f ), CameraConfiguration.RotationTime, () => 
				{ 
				} );
			}
			
			// Passes the cursor position in pixels to every shader as the global _CursorPosition.
			Shader.SetGlobalVector( "_CursorPosition", new Vector4(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, 0, 0));
		}

		public void SetSize( int width, int height )
		{
			XExtends = new Vector2( 0.0f, width );
			ZExtends = new Vector2( 0.0f, height );
			// Runs SetValues again so an existing controller receives the new extents.
			SetValues();
		}

		private void SetSizeFromGridView()
		{
			// Looks for the object named "_Grid"; without it the default extents stay.
			GameObject gridObject = GameObject.Find( "_Grid" );
			if( gridObject == null )
			{
				return;
			}

			GridViewComponent gridView = gridObject.GetComponent<GridViewComponent>();
			SetSize( gridView.Width, gridView.Height );
		}

		private void MouseDrag()		
		{
			// Right button pans: the press anchors the dragger at the cursor's world point, and
			// each held frame feeds the mouse delta through the dragger to the controller.
			if( UnityEngine.Input.GetMouseButtonDown( 1 ) )
			{
				Vector3 mousePos = UnityEngine.Input.mousePosition;
				mMouseDragger.StartDrag( new RENSAREN.Core.Compatibility.Math.Vector2D( mousePos.x, mousePos.y ) );

				mOldMousePositionDrag = UnityEngine.Input.mousePosition;
			}

			if( mOldMousePositionDrag != null )
			{
				// The delta is taken before the stored position updates, so the press frame yields
				// zero and falls below the threshold.
				Vector3 dragDiff = UnityEngine.Input.mousePosition - (Vector3)mOldMousePositionDrag;
				mOldMousePositionDrag = UnityEngine.Input.mousePosition;

				if( dragDiff.magnitude > 0.0001 )
				{
                    Vector2 dragOffSet = mMouseDragger.Drag( new RENSAREN.Core.Compatibility.Math.Vector2D( dragDiff.x, dragDiff.y ) );
                    mUnityCameraController.DragInDirection( dragOffSet );
                }
			}

			if( UnityEngine.Input.GetMouseButtonUp( 1 ) )
			{
                mOldMousePositionDrag = null;
			}
			
			// Middle button rotates yaw by horizontal mouse movement times RotationSpeed; the
			// press also re-anchors the dragger.
			if( UnityEngine.Input.GetMouseButtonDown( 2 ) )
			{
				Vector3 mousePos = UnityEngine.Input.mousePosition;
				mMouseDragger.StartDrag( new RENSAREN.Core.Compatibility.Math.Vector2D( mousePos.x, mousePos.y ) );

				mOldMousePositionRotation = UnityEngine.Input.mousePosition;
			}

			if( mOldMousePositionRotation != null )
			{
				Vector3 dragDiff = UnityEngine.Input.mousePosition - (Vector3)mOldMousePositionRotation;
				mOldMousePositionRotation = UnityEngine.Input.mousePosition;

				if( dragDiff.magnitude > 0.0001 )
				{
					mUnityCameraController.Rotate( new Vector3( 0, dragDiff.x, 0 ) * CameraConfiguration.RotationSpeed );
				}
			}

			if( UnityEngine.Input.GetMouseButtonUp( 2 ) )
			{
                mOldMousePositionRotation = null;
			}
		}
    }
}

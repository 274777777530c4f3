/*
 * Builds a cell grid for a level from scene raycasts and shows it as meshes, both in the editor
 * and at runtime. SampleGrid resizes the model and copies the six obstacle thresholds into it. It
 * then forces every interactive-object state active so the raycasts hit them, puts their active
 * flags back, and post-processes the result. Last, it rebuilds the meshes and passes the grid size
 * to the game camera. Update creates a default model whenever none is set. RefreshMesh puts the
 * first generated mesh on this object and each further mesh on a child named "GridMesh", after
 * destroying the old ones.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Unity.Interfaces;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Profiling;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using RENSAREN.UnityCommons.Wrapper;
using UnityEngine;
using Grid = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Grid;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation {
    [IgnoreForCoverage]
    [AddComponentMenu("ShadowrunOnline/Grid View")]
    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshRenderer))]
    [RequireComponent(typeof(MeshFilter))]
    [SelectionBase]
    public class GridViewComponent : MonoBehaviour, IGridViewComponent {
        private GridPostProcessor mGridPostProcessor;
        private GridMeshManager mMeshManager;
        /// <summary>
        /// Maps each interactive-object state GameObject to its activeSelf from before sampling;
        /// ActivateAllInteractiveObjectStates fills it and ResetInteractiveObjectStates replays and
        /// empties it.
        /// </summary>
        private Dictionary<GameObject, bool> mInteractiveObjectStateVisibility = new Dictionary<GameObject, bool>();
        public int Width;
        public int Height;
        public float SamplingDistance = 50f;
        public float VertexMergeTollerance = 0.01f;
        public Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.CellWalkableType DefaultCellWalkableType;
        public GridViewModel GridViewModel;
        public GridViewType GridViewType;
        /// <summary>
        /// Backing store for the six threshold properties at the end of the class; SampleGrid
        /// copies these values into the model before sampling.
        /// </summary>
        private ObstacleThresholds mThresholds = new ObstacleThresholds();

        public GameCameraUnityComponent GameCameraComponent { get; private set; }

        private GridSampling GridSampling {
            // A new sampler is built on every access from the current model and default walkable
            // type, so no sampler state carries over between calls.
            get { return new GridSampling( GridViewModel, DefaultCellWalkableType ); }
        }

        private GridPostProcessor GridPostProcessor {
            get {
                // Built once, from whatever GridViewModel holds at first access, and then kept.
                if ( mGridPostProcessor == null ) mGridPostProcessor = new GridPostProcessor( GridViewModel );
                return mGridPostProcessor;
            }
        }

        public GridMeshManager MeshManager {
            get {
                // Created on first use and public so PathIndicatorComponent can subscribe to its
                // OnMeshGenerated event.
                if ( mMeshManager == null ) mMeshManager = new GridMeshManager();
                return mMeshManager;
            }
        }

        public void SampleGrid( bool optimize ) {
            using ( new ProfilingScope( "SampleGrid: Total" ) ) {
                // Resize rebuilds every cell, so the data from any earlier sampling is discarded
                // before the raycasts run.
                GridViewModel.Resize( Width, Height );

                GridViewModel.SetThresholds( JumpObstacleMin, JumpObstacleMax,
                    ClimbDownMin, ClimbDownMax,
                    ClimbUpMin, ClimbUpMax );

                // Hidden states must be active while the raycasts run so their geometry is hit;
                // the previous flags are restored straight after, before post-processing.
                ActivateAllInteractiveObjectStates();
                using (new ProfilingScope( "SampleGrid: Raycasts" )) {
                    GridSampling.SampleGrid( SamplingDistance );
                }
                ResetInteractiveObjectStates();
                // The optimize flag is passed through unchanged to the post-processor.
                GridPostProcessor.Calculate( optimize );

                RefreshMesh();
                // Runs after the meshes are rebuilt so the camera gets the Width and Height that
                // were just sampled.
                UpdateCameraGridSize();
            }
        }

        public List<Vector3> SampleHeightGrid() {
            // Samples the model as it is now: no resize, no thresholds and no forced activation of
            // interactive states.
            return GridSampling.SampleHeightGrid( SamplingDistance );
        }

        private void ResetInteractiveObjectStates() {
            foreach (GameObject gameObject in mInteractiveObjectStateVisibility.Keys) {
                var visibility = mInteractiveObjectStateVisibility[gameObject];
                // Puts back the activeSelf value recorded before sampling.
                gameObject.SetActive( visibility );
            }
            // Emptied so the next sampling run starts with no stale entries.
            mInteractiveObjectStateVisibility.Clear();
        }

        /// <summary>
        /// Records each state's activeSelf before forcing it active. Add throws if one
        /// GameObject is reached through two roots.
        /// </summary>
        private void ActivateAllInteractiveObjectStates() {
            // Cleared first so entries left by an earlier run cannot collide with the Add calls
            // below.
            mInteractiveObjectStateVisibility.Clear();

            InteractiveObjectRoot[] objectRoots = FindObjectsOfType<InteractiveObjectRoot>();
            foreach (InteractiveObjectRoot root in objectRoots) {
                // Passing true includes states that are currently inactive, which are the ones
                // that need forcing on.
                InteractiveObjectState[] states = root.GetComponentsInChildren<InteractiveObjectState>( true );
                foreach (InteractiveObjectState state in states) {
                    mInteractiveObjectStateVisibility.Add( state.gameObject, state.gameObject.activeSelf );
                    state.gameObject.SetActive( true );
                }
            }
        }

        [UsedImplicitly]
        private void Start() {
            InitGameCamera();
        }

        public void InitGameCamera() {
            // Already resolved camera components are kept; only a missing one is looked up again.
            if ( GameCameraComponent != null ) return;

            // Looked up by the object name "CameraRoot"; if none exists, GameCameraComponent stays
            // null and UpdateCameraGridSize does nothing.
            GameObject cameraGameObject = UnityEngine.GameObject.Find( "CameraRoot" );
            if ( cameraGameObject != null )
                GameCameraComponent = cameraGameObject.GetComponent<GameCameraUnityComponent>();
        }

        [UsedImplicitly]
        private void Update() {
            // With ExecuteInEditMode this also runs in the editor, so a freshly added component
            // gets a 10x10 model whose neighbourhood follows the project's UseOmniGrid setting.
            if ( GridViewModel == null ) {
                NeighbourhoodType neighbourType = ContentProjectConfiguration.GetConfiguration().UseOmniGrid
                    ? NeighbourhoodType.OmniGrid
                    : NeighbourhoodType.OrthoGrid;
                SetGridViewModel( GridViewModel.CreateDefault( neighbourType ) );
            }
        }

        private void SetGridViewModel( GridViewModel gridViewModel ) {
            GridViewModel = gridViewModel;
            // Copies the model's size into the public fields so the next SampleGrid resize keeps
            // this size.
            Width = gridViewModel.Width;
            Height = gridViewModel.Height;
            RefreshMesh();
        }

        private void UpdateCameraGridSize() {
            InitGameCamera();
            if ( GameCameraComponent != null )
                GameCameraComponent.SetSize( Width, Height );
        }

        public void RefreshMesh() {
            // Must run first so GridMeshes holds the new meshes before they are assigned below.
            MeshManager.GenerateMeshes( GridViewModel, GridViewType );

            // destroy old submeshes
            for (int i = transform.childCount - 1; i >= 0; i--) {
                Transform child = transform.GetChild( i );
                if ( child.name == "GridMesh" ) {
                    DestroyImmediate( child.GetComponent<MeshFilter>().sharedMesh );
                    DestroyImmediate( child.gameObject );
                }
            }

            MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
            MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
            if ( meshFilter.sharedMesh != null ) {
                // The previous mesh is destroyed explicitly because replacing the reference does
                // not free it.
                DestroyImmediate( meshFilter.sharedMesh );
            }

            // The first generated mesh goes on this object; MeshGenerator always yields at least
            // one.
            meshFilter.sharedMesh = MeshManager.GridMeshes[0];

            for (int i = 1; i < MeshManager.GridMeshes.Length; i++) {
                GameObject subMesh = new GameObject {
                    layer = gameObject.layer,
                    name = "GridMesh"
                };
                // Passing false keeps the child's local transform at identity, so its vertices
                // line up with the parent's grid space.
                subMesh.transform.SetParent( transform, false );
                subMesh.AddComponent<MeshFilter>().sharedMesh = MeshManager.GridMeshes[i];
                // Children share the parent's materials so every chunk renders the same way.
                subMesh.AddComponent<MeshRenderer>().sharedMaterials = meshRenderer.sharedMaterials;
            }

            BoxCollider boxCollider = GetComponent<BoxCollider>();
            GridViewModel model = GridViewModel;
            // With a 10 x 8 grid, size is (10, 1, 8) and center is (5, -0.5, 4). The box then
            // spans x 0..10, z 0..8 and y -1..0, just under the cell surface.
            boxCollider.size = new Vector3( model.Width, 1, model.Height );
            boxCollider.center = new Vector3( model.Width, -1, model.Height ) * 0.5f;
        }

        public GridViewModel GetGridViewModel() {
            return GridViewModel;
        }

        public IGameObjectWrapper GameObject {
            // A new wrapper is created on every access.
            get { return new GameObjectWrapper(gameObject); }
        }

        /// <summary>
        /// Threshold properties read and write mThresholds; they only take effect on the model at
        /// the next SampleGrid.
        /// </summary>
        public float JumpObstacleMin {
            get { return mThresholds.JumpObstacleMin; }
            set { mThresholds.JumpObstacleMin = value; }
        }

        public float JumpObstacleMax {
            get { return mThresholds.JumpObstacleMax; }
            set { mThresholds.JumpObstacleMax = value; }
        }

        public float ClimbUpMin {
            get { return mThresholds.ClimbUpMin; }
            set { mThresholds.ClimbUpMin = value; }
        }

        public float ClimbUpMax {
            get { return mThresholds.ClimbUpMax; }
            set { mThresholds.ClimbUpMax = value; }
        }

        public float ClimbDownMin {
            get { return mThresholds.ClimbDownMin; }
            set { mThresholds.ClimbDownMin = value; }
        }

        public float ClimbDownMax {
            get { return mThresholds.ClimbDownMax; }
            set { mThresholds.ClimbDownMax = value; }
        }
    }
}

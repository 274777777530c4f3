/*
 * Editor-facing Unity component that holds a level's EditableGrid together with its GridSampling
 * and GridMeshManager. InitializeGrid creates all three lazily and runs on every Update, including
 * in edit mode. SampleGrid raycasts the scene into the cells, recalculates reachability and
 * rebuilds the mesh. ResizeGrid rebuilds the grid at the current GridWidth and GridHeight and
 * keeps the sampled properties of cells still inside it. RefreshMesh swaps the generated mesh into
 * the MeshFilter and fits the BoxCollider. The selection objects are shared with the mesh
 * manager's CellColorSelector, so selection changes show up in cell colors on the next refresh.
 */
using System.Xml.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Cell;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.Wrapper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    [ExecuteInEditMode]
    [AddComponentMenu("ShadowrunOnline/Grid")]
    [RequireComponent(typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider))]
    public class GridComponent : MonoBehaviour
    {
        /// <summary>
        /// GridWidth, GridHeight and Length are read only when a grid is created, so editing them
        /// takes effect on ResizeGrid or while Grid is null.
        /// </summary>
        public int GridWidth;
        public int GridHeight;
        public float Length;

        [SerializeField]
        private bool mIsLocked;

        public Selection SelectedCells
        {
            get { return mSelectedCells; }
        }

        public SelectionArea SelectionArea
        {
            get { return mSelectionArea; }
        }

        /// <summary>
        /// SamplingDistance is both the height above each cell where a ray starts and the ray's
        /// length. HeightThreshold is passed to the reachability calculation.
        /// </summary>
        public float SamplingDistance = 1000.0f;
        public float HeightThreshold = 1.0f;

        public GameObject GridCellPrefab { get; set; }

        public GridVisualizationType GridVisualization = GridVisualizationType.WalkableCells;

        private GridSampling mGridSampling;
        private GridMeshManager mMeshManager;

        public GridMeshManager MeshManager
        {
            get { return mMeshManager; }
        }

        private readonly Selection mSelectedCells = new Selection();
        private readonly SelectionArea mSelectionArea = new SelectionArea();

        private void Start()
        {
        }

        private void Update()
        {
            InitializeGrid();
        }

        /// <summary>
        /// Each part is built only when null, so the per-frame call is cheap. The mesh manager
        /// survives ResizeGrid and keeps the same selection objects.
        /// </summary>
        private void InitializeGrid()
        {
            if (Grid == null)
            {
                Grid = CreateEditableGrid();
            }

            if (mGridSampling == null)
            {
                mGridSampling = new GridSampling(Grid);
            }

            if (mMeshManager == null)
            {
                mMeshManager = new GridMeshManager(new CellColorSelector(SelectedCells, SelectionArea));
            }
        }

        private EditableGrid CreateEditableGrid()
        {
            // The project configuration is read only here, so changing UseOmniGrid affects a grid
            // only once it is recreated.
            ANeighborhood layout = ContentProjectConfiguration.GetConfiguration().UseOmniGrid ?
                                   (ANeighborhood)new OmniNeighborhood() :
                                   new OrthoNeighborhood();
            var calculator = new ReachabilityCalculator(layout);
            return new EditableGrid(new IntVector2D(GridWidth, GridHeight), Length, new GameObjectWrapper(gameObject), calculator);
        }

        public EditableGrid Grid { get; private set; }

        public bool IsLocked
        {
            get { return mIsLocked; }
            set { mIsLocked = value; }
        }

        public void ResizeGrid()
        {
            EditableGrid oldGrid = Grid;
            // Both the grid and the sampler are cleared because the sampler holds the old grid.
            // InitializeGrid then builds new ones with the current dimensions.
            RemoveOldGrid();


            InitializeGrid();

            // Old cells whose positions are not on the new grid are dropped. Cells added by
            // growing the grid keep the defaults of a newly created grid.
            foreach (IEditableGridCell oldGridCell in oldGrid)
            {
                if (!Grid.IsPositionOnGrid(oldGridCell.Position.X, oldGridCell.Position.Y))
                {
                    continue;
                }

                oldGridCell.CopySamplingPropertiesTo(Grid[oldGridCell.Position.X, oldGridCell.Position.Y]);
            }

            Grid.CalculateReachability(HeightThreshold);

            RefreshMesh();
        }

        private void RemoveOldGrid()
        {
            Grid = null;
            mGridSampling = null;
        }

        public void RefreshMesh()
        {
            // Needs mMeshManager, so InitializeGrid must have run first, through Update or
            // SampleGrid.
            mMeshManager.GenerateMeshes(Grid, GridVisualization);

            MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
            if (meshFilter.sharedMesh != null)
            {
                // Each GenerateMeshes call creates a new Mesh, so the previous shared mesh is
                // destroyed here before it is replaced.
                DestroyImmediate(meshFilter.sharedMesh);
            }
            meshFilter.sharedMesh = mMeshManager.GridMesh;
            // Size is (X, 1, Y) and the center is (X/2, -0.5, Y/2), so the box spans from the
            // origin to the grid size with its top face at y = 0.
            collider.GetComponent<BoxCollider>().size = new Vector3(Grid.Size.X, 1, Grid.Size.Y);
            collider.GetComponent<BoxCollider>().center = new Vector3(Grid.Size.X, -1, Grid.Size.Y) * 0.5f;
        }

        public void SampleGrid()
        {
            // Initializing first lets sampling work even before the first Update has run.
            InitializeGrid();
            mGridSampling.SampleGrid(SamplingDistance);
            Grid.CalculateReachability(HeightThreshold);
            RefreshMesh();
        }

        public void ExportGrid(string exportPath)
        {
            XElement element = Grid.ToXElement();
            element.Save(exportPath);
        }
    }
}

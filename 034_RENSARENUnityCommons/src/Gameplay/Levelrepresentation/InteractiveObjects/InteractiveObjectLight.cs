/*
 * Turns the spot or point light found on this object or its parents into a serializable light-area
 * component. CreateComponent collects the walkable grid cells inside an axis-aligned cube around
 * the object. It builds a non-blocking occupation tile and a visibility tile at the object's own
 * cell, then passes them to a cone or sphere builder chosen by LogicalLightType. Range and angle
 * are stored as offsets added to the attached Light's values; GetRange and GetAngle clamp the
 * sums, and SetRange and SetAngle turn absolute values back into offsets. OnEnable finds the
 * light, and markers are destroyed on enable, disable and destroy.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;
using RENSAREN.Core.Compatibility.Utilities;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Components;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects
{
    [AddComponentMenu("JAN/Interactive Objects/Interactive Light"), SingleComponentOnly]
    public class InteractiveObjectLight : MonoBehaviour, IAdditionalComponentProvider<ALightAreaComponent>
    {
        /// <summary>
        /// These are added to the Light's spot angle and range when a usable light is attached, and
        /// used on their own when none is.
        /// </summary>
        public float AngleOffset = 25.0f;
        public float RangeOffset = 5.0f;

        public bool ShowDebug;
        public bool LightMarkerDisabled;
        public int DebugDrawIndex;
        public GridViewComponent GridViewComponent;

        public Vector3 LightDirection = Vector3.down;
        public Bounds LightBounds;
        public LogicalLightType LogicalLightType;

        /// <summary>
        /// ClearMarker destroys every non-null entry and then empties this list.
        /// </summary>
        public List<GameObject> LightMarker = new List<GameObject>();

        /// <summary>
        /// Will be loaded in OnEnabled() as needed.
        /// </summary>
        public Light LightComponent;
        
        public GameObject LightMarkerPrefab;
        public List<IntVector2D> AffectedGridCells;

        public float OldAngle;
        public float OldRange;
        public Vector3 OldPosition;
        public Vector3 OldRotation;
        public bool ForceUpdate;
        public LogicalLightType OldLightType;

        [SerializeField] 
        public List<EditorTriggerActivity> OnEnterActivities = new List<EditorTriggerActivity>();
        [SerializeField]
        public List<EditorTriggerActivity> OnExitActivities = new List<EditorTriggerActivity>();
        [SerializeField]
        public List<EditorTriggerActivity> OnStayActivities = new List<EditorTriggerActivity>();

        public IInstantiableComponent CreateComponent()
        {
            // The first GridViewComponent found in the scene serves as the grid;
            // GetAffectedGridCells looks it up again on its own.
            var gridViewModel = FindObjectOfType<GridViewComponent>().GridViewModel;

            var affectedGridCells = GetAffectedGridCells();

            List<SerializableIntVector2> serializedLightArea = new List<SerializableIntVector2>();
            foreach (var affectedGridCell in affectedGridCells)
            {
                serializedLightArea.Add(new SerializableIntVector2 { X = affectedGridCell.X, Y = affectedGridCell.Y });
            }
            
            // The standing cell is taken from this object's x and z, with world z as the grid's
            // second axis.
            var indexOfStandingCell = gridViewModel.CalculateIndex(new Vector2(transform.position.x, transform.position.z));
            var standingCellVm = gridViewModel.Cells[indexOfStandingCell];

            // lightIsNull is also true when a light is attached but its type mapped to
            // Unsupported, so such a light is treated as absent for height, range and angle.
            var lightIsNull = LightComponent == null || LogicalLightType == LogicalLightType.Unsupported;

            // Height is stored relative to the standing cell: an object at y 3.0 over a cell at
            // height 1.0 gives 2.0. With a usable light, the height of the Light's own transform
            // is used instead.
            var heightRelativeToCellHeight = transform.position.y - standingCellVm.Height;
            if(!lightIsNull) 
                heightRelativeToCellHeight = LightComponent.transform.position.y - standingCellVm.Height;

            var visibilityTile = new VisibilityTile
            {
                Height = heightRelativeToCellHeight,
                RelativePosition = (SerializableIntVector2)IntVector2D.Zero
            };

            // The occupation tile sits on the object's own cell, does not block it, and lists all
            // eight directions with no concealment.
            var occupationTile = new OccupationTile
            {
                BlocksPosition = false,
                RelativePosition = (SerializableIntVector2)IntVector2D.Zero,
                Links = new OccupationLinkChangeCollection
                {
                    new OccupationLink {Direction = DirectionType.East, ConcealmentType = CellConcealmentType.None },
                    new OccupationLink {Direction = DirectionType.SouthEast, ConcealmentType = CellConcealmentType.None },
                    new OccupationLink {Direction = DirectionType.South, ConcealmentType = CellConcealmentType.None },
                    new OccupationLink {Direction = DirectionType.SouthWest, ConcealmentType = CellConcealmentType.None },
                    new OccupationLink {Direction = DirectionType.West, ConcealmentType = CellConcealmentType.None },
                    new OccupationLink {Direction = DirectionType.NorthWest, ConcealmentType = CellConcealmentType.None },
                    new OccupationLink {Direction = DirectionType.North, ConcealmentType = CellConcealmentType.None },
                    new OccupationLink {Direction = DirectionType.NorthEast, ConcealmentType = CellConcealmentType.None }
                }
            };

            // Any other logical type, Unsupported included, produces no component and returns
            // null.
            switch (LogicalLightType)
            {
                case LogicalLightType.SpotLight:
                    return  CreateConeLightComponent(serializedLightArea, occupationTile, visibilityTile, lightIsNull);
                case LogicalLightType.PointLight:
                    return CreateSphereLightComponent(serializedLightArea, occupationTile, visibilityTile, lightIsNull);
                default:
                    return null;
            }
        }

        private void OnEnable()
        {
            // Refreshes LightComponent and the logical type before the markers are cleared.
            FindLight();
            ClearMarker();
        }

        public Light FindLight()
        {
            // GetComponentInParent searches this object first and then its parents. If nothing is
            // found, LightComponent becomes null and LogicalLightType keeps its previous value.
            var foundLight = GetComponentInParent<Light>();
            if (foundLight != null)
            {
                SetLogicalLightType(foundLight.type);
            }

            return LightComponent = foundLight;
        }

        public void SetLogicalLightType(LightType lightType)
        {
            // Keeps the previous logical type when the light is directional or area.
            // This checks the given type, not the stored light, which FindLight replaces
            // afterwards.
            if (lightType == LightType.Directional ||
                lightType == LightType.Area)
            {
                return;
            }

            switch (lightType)
            {
                case LightType.Spot:
                    LogicalLightType = LogicalLightType.SpotLight;
                    break;
                case LightType.Point:
                    LogicalLightType = LogicalLightType.PointLight;
                    break;
                default:
                    LogicalLightType = LogicalLightType.Unsupported;
                    break;
            }
        }

        private Bounds GetLightBound()
        {
            // Only the null check is used here, so an attached light of Unsupported type still
            // adds its range. The bounds form a cube centred on the object with a half-extent
            // equal to the range: range 5 at (10, 2, 10) spans x and z from 5 to 15.
            var lRange = GetRange(LightComponent == null);
            var gameObjectPos = transform.position;
            return GeometryUtility.CalculateBounds(new[]
            {
                gameObjectPos + Vector3.up * lRange,
                gameObjectPos + Vector3.left * lRange,
                gameObjectPos + Vector3.right * lRange,
                gameObjectPos + Vector3.down * lRange,
                gameObjectPos + Vector3.forward * lRange,
                gameObjectPos + Vector3.back * lRange
            }, Matrix4x4.identity);
        }

        public List<IntVector2D> GetAffectedGridCells()
        {
            var gridViewModel = FindObjectOfType<GridViewComponent>().GridViewModel;

            // Without a grid model or a cell list, no cells are affected.
            if (gridViewModel?.Cells == null)
            {
                return new List<IntVector2D>();
            }

            // The computed bounds are also stored in the public LightBounds field.
            LightBounds = GetLightBound();

            var affectedGridIds = new List<IntVector2D>();

            // The bounds are widened to whole cells and the upper end is exclusive: a min of 5.3
            // and a max of 15.3 become 5 and 16, so cells 5 through 15 are visited.
            var lBoundsMinX = Mathf.FloorToInt(LightBounds.min.x);
            var lBoundsMinZ = Mathf.FloorToInt(LightBounds.min.z);
            var lBoundsMaxX = Mathf.CeilToInt(LightBounds.max.x);
            var lBoundsMaxZ = Mathf.CeilToInt(LightBounds.max.z);

            for (int x = lBoundsMinX; x < lBoundsMaxX; x++)
            {
                for (int z = lBoundsMinZ; z < lBoundsMaxZ; z++)
                {
                    // Cells outside the grid are skipped, so a light near the edge keeps only the
                    // part that lies inside the grid.
                    if (x < 0 || x >= gridViewModel.Width
                        || z < 0 || z >= gridViewModel.Height)
                    {
                        continue;
                    }

                    var id = gridViewModel.CalculateIndex(new Vector2(x, z));

                    // Only walkable cells are counted as lit.
                    if (gridViewModel.Cells[id].Walkability == CellWalkableType.Walkable)
                    {
                        affectedGridIds.Add(new IntVector2D(x, z));
                    }
                }
            }

            return affectedGridIds;
        }
       
        private LightConeAreaComponent CreateConeLightComponent(
            List<SerializableIntVector2> serializedLightArea, 
            OccupationTile occupationTile, 
            VisibilityTile visibilityTile, bool lightIsNull)
        {
            var position = transform.position;
            // The range scaling cancels out once the vector is normalized, so LightDirection ends
            // up as the object's forward vector in world space; it is also written back to the
            // public field.
            var forwardDirection = transform.position + (transform.rotation * Vector3.forward * GetRange(lightIsNull));

            LightDirection = (forwardDirection - position).normalized;

            return new LightConeAreaComponent()
            {
                LightArea = serializedLightArea,
                LogicWorldPosition = new SerializableVector3(transform.position.x, transform.position.y, transform.position.z),
                OccupationTile = occupationTile,
                VisibilityTile = visibilityTile,
                LightRange = GetRange(lightIsNull),
                LightAngle = GetAngle(lightIsNull),
                LightDirection = new SerializableVector3(LightDirection.x, LightDirection.y, LightDirection.z),
                OnEnterActivities = Export.DefaultLevelFactory.ConvertToActivityRefs(this.OnEnterActivities),
                OnExitActivities = Export.DefaultLevelFactory.ConvertToActivityRefs(this.OnExitActivities),
                OnStayActivities = Export.DefaultLevelFactory.ConvertToActivityRefs(this.OnStayActivities)
            };
        }

        /// <summary>
        /// Builds the same data as the cone variant, but without an angle or a direction.
        /// </summary>
        private LightSphereAreaComponent CreateSphereLightComponent(
            List<SerializableIntVector2> serializedLightArea, 
            OccupationTile occupationTile, 
            VisibilityTile visibilityTile, bool lightIsNull)
        {
            return new LightSphereAreaComponent()
            {
                LightArea = serializedLightArea,
                LogicWorldPosition = new SerializableVector3(transform.position.x, transform.position.y, transform.position.z),
                OccupationTile = occupationTile,
                VisibilityTile = visibilityTile,
                LightRange = GetRange(lightIsNull),
                OnEnterActivities = Export.DefaultLevelFactory.ConvertToActivityRefs(this.OnEnterActivities),
                OnExitActivities = Export.DefaultLevelFactory.ConvertToActivityRefs(this.OnExitActivities),
                OnStayActivities = Export.DefaultLevelFactory.ConvertToActivityRefs(this.OnStayActivities)
            };
        }

        public float GetAngle(bool lightIsNull)
        {
            // The angle is clamped to 1..180 degrees. A spot light of 30 degrees with the default
            // offset of 25 gives 55; when the light is absent or not a spot light, the offset is
            // used alone.
            return Mathf.Max(Mathf.Min(lightIsNull || LogicalLightType != LogicalLightType.SpotLight
                    ? AngleOffset 
                    : LightComponent.spotAngle + AngleOffset, 180.0f), 1.0f);
        }

        public float GetRange(bool lightIsNull)
        {
            // The range never drops below 0.01: a light range of 10 with an offset of -12 gives
            // -2, which is clamped to 0.01.
            return Mathf.Max((lightIsNull ? RangeOffset : LightComponent.range + RangeOffset), 0.01f);
        }

        public void SetAngle(bool lightIsNull, float angle)
        {
            // Stores the difference to the Light's spotAngle so that GetAngle returns the
            // requested value, within its clamp.
            AngleOffset = lightIsNull ? angle : (angle - LightComponent.spotAngle);
        }

        public void SetRange(bool lightIsNull, float range)
        {
            // The offset is kept at -range or above, so the light range plus the offset never
            // drops below zero. With a range of 10, a request of 3 stores -7 and a request of -5
            // stores -10.
            RangeOffset = lightIsNull ? range : Mathf.Max(range - LightComponent.range, -LightComponent.range);
        }
        private void OnDisable()
        {
            ClearMarker();
        }

        private void ClearMarker()
        {
            // Walks the list backwards and skips entries that are already destroyed;
            // DestroyImmediate also removes them outside play mode.
            for (int i = LightMarker.Count - 1; i >= 0; i--)
            {
                if (LightMarker[i] != null) DestroyImmediate(LightMarker[i]);
            }
            LightMarker.Clear();
        }

        private void OnDestroy()
        {
            ClearMarker();
        }
    }
}

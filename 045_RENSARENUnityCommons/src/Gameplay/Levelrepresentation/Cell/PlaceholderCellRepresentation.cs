/*
 * Editor placeholder for a cell. It scales itself to the cell's radius and the configured tile
 * size, sets its height from the cell's cover type, and picks a material that matches its walkable
 * and cover types. In edit mode outside play it follows config changes through ConfigObserver, and
 * UpdateType applies the current config directly.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Config;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Cell
{

    [ExecuteInEditMode]
    public class PlaceholderCellRepresentation : ACellRepresentation
    {

        public List<Material> EditorGeometryMaterialList;


        private float CellRadius { get { return Source.CellRadius; } }

        private CellCoverType CoverType { get { return Source.CoverType; } }

        private CellWalkableType WalkableType { get { return Source.WalkableType; } }


        public override float BoxRadius
        {
            get { return CellRadius; }
        }

        public override Vector3 BoxCenter
        {
            get { return transform.position; }
        }

        public override void UpdateType()
        {
            RefreshMaterial();
            // The current config is passed as sender because UpdateCellDimensions reads the config
            // from that argument.
            UpdateCellDimensions(ConfigObserver<GridCellPlaceholderConfigData>.Data, null);
        }

		private void UpdateCellDimensions(object sender, System.EventArgs eventArgs)
		{
			collider.enabled = false;
            var config = (GridCellPlaceholderConfigData)sender;
		    // Example with the defaults and radius 1: (0.85, 0.85, 0.85), then y becomes 0.5 for
		    // NoCover, 1 for HalfCover or 2 for FullCover. The height is not scaled by the radius.
		    var dimensions = Vector3.one * CellRadius * config.TileSize;

		    if (CoverType == CellCoverType.NoCover)
                dimensions.y = config.NoCoverSize;
            if (CoverType == CellCoverType.HalfCover)
            {
                dimensions.y = config.HalfCoverSize;
            }
            else if (CoverType == CellCoverType.FullCover)
            {
                dimensions.y = config.FullCoverSize;
            }

            transform.localScale = dimensions;
		    // Raises the object by half its scaled height, for example 0.25 for NoCover.
		    transform.localPosition = new Vector3(0, dimensions.y * 0.5f, 0);

            collider.enabled = true;
		}

        private void RefreshMaterial()
        {
            var mesh = GetComponentInChildren<MeshRenderer>();
            // First throws if no listed material's name contains both type names.
            if (mesh != null)
                mesh.material = EditorGeometryMaterialList.First(
                    e => e.name.Contains(WalkableType.ToString()) && e.name.Contains(CoverType.ToString()));
        }

        public void Awake()
        {
			if(Application.isEditor && !Application.isPlaying)
			{
				ConfigObserver< GridCellPlaceholderConfigData >.OnUpdate += UpdateCellDimensions;
			}
        }

		public void OnDestroy()
		{
			// Unsubscribes in every case; removing a handler that was never added has no effect.
			ConfigObserver< GridCellPlaceholderConfigData >.OnUpdate -= UpdateCellDimensions;
		}
    }
}

/*
 * Shows the path-indicator meshes of the parent GridViewComponent. Update finds the parent grid
 * and subscribes once to its mesh manager's OnMeshGenerated event. Each event then replaces this
 * object's mesh, and its "PathIndicators" children, with the manager's PathIndicatorsMeshes.
 */
using System;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation {
    [IgnoreForCoverage]
    [AddComponentMenu("ShadowrunOnline/Path Indicators")]
    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshRenderer))]
    [RequireComponent(typeof(MeshFilter))]
    public class PathIndicatorComponent : MonoBehaviour {
        [NonSerialized]
        private bool mSubscribed;

        private GridViewComponent mGridComponent;
        private GridMeshManager mMeshManager;

        private void Update() {
            // Expects a parent transform that carries the GridViewComponent.
            if ( mGridComponent == null ) mGridComponent = transform.parent.GetComponent<GridViewComponent>();
            // Subscribes only once; later Update calls do nothing here.
            if ( !mSubscribed && mMeshManager == null && mGridComponent != null ) {
                mMeshManager = mGridComponent.MeshManager;
                if ( mMeshManager != null ) {
                    mGridComponent.MeshManager.OnMeshGenerated += MeshGenerated;
                    mSubscribed = true;
                }
            }
        }

        private void OnDestroy() {
            // Removes the handler so the grid's manager stops calling into this destroyed
            // component.
            if ( mGridComponent != null && mGridComponent.MeshManager != null )
                mGridComponent.MeshManager.OnMeshGenerated -= MeshGenerated;
        }

        private void MeshGenerated( object sender, EventArgs args ) {
            RefreshMesh();
        }

        private void RefreshMesh() {
            MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
            if ( meshFilter.sharedMesh != null ) {
                // The old mesh is destroyed explicitly because replacing the reference does not
                // free it.
                DestroyImmediate( meshFilter.sharedMesh );
            }

            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();

            // destroy old submeshes
            for (int i = transform.childCount - 1; i >= 0; i--) {
                Transform child = transform.GetChild( i );
                if ( child.name == "PathIndicators" ) {
                    DestroyImmediate( child.GetComponent<MeshFilter>().sharedMesh );
                    DestroyImmediate( child.gameObject );
                }
            }

            // The first mesh goes on this object; the rest go on children created below, which
            // share this renderer's materials.
            meshFilter.sharedMesh = mGridComponent.MeshManager.PathIndicatorsMeshes[0];
            for (int i = 1; i < mGridComponent.MeshManager.PathIndicatorsMeshes.Length; i++) {
                GameObject subMesh = new GameObject {
                    layer = gameObject.layer,
                    name = "PathIndicators"
                };
                subMesh.transform.SetParent( transform, false );
                subMesh.AddComponent<MeshFilter>().sharedMesh = mGridComponent.MeshManager.PathIndicatorsMeshes[i];
                subMesh.AddComponent<MeshRenderer>().sharedMaterials = meshRenderer.sharedMaterials;
            }
        }
    }
}

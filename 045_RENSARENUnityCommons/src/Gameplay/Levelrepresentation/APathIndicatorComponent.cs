/*
 * Keeps a path indicator mesh in step with the grid mesh. Update polls until the parent's
 * GridComponent and its mesh manager exist, then subscribes to OnMeshGenerated and builds the
 * mesh. Every later generation rebuilds it through the subclass's GetPathIndicatorsMesh, and
 * OnDestroy removes the subscription.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public abstract class APathIndicatorComponent : MonoBehaviour
    {
        private GridComponent mGridComponent;
        private GridMeshManager mMeshManager;

        private void Update()
        {
            if (mGridComponent == null)
                mGridComponent = transform.parent.GetComponent<GridComponent>();

            if (mMeshManager == null && mGridComponent != null)
            {
                mMeshManager = mGridComponent.MeshManager;
                // Once a manager is found, mMeshManager stays set, so the subscription is made
                // only once.
                if (mMeshManager != null)
                {
                    mGridComponent.MeshManager.OnMeshGenerated += MeshGenerated;
                    RefreshMesh();
                }
            }
        }

        private void OnDestroy()
        {
            if (mGridComponent != null && mGridComponent.MeshManager != null)
                mGridComponent.MeshManager.OnMeshGenerated -= MeshGenerated;
        }

        private void MeshGenerated(object sender, System.EventArgs args)
        {
            RefreshMesh();
        }

        private void RefreshMesh()
        {
            var meshFilter = gameObject.GetComponent<MeshFilter>();
            // The previous mesh is destroyed before it is replaced. A MeshFilter must be on this
            // same GameObject.
            if (meshFilter.sharedMesh != null)
                DestroyImmediate(meshFilter.sharedMesh); //after using a mesh for pathindicatorcomponent and then switch editmode, the sharedMesh would be not null but instead be deleted (this should solve that problem)
            meshFilter.sharedMesh = GetPathIndicatorsMesh(mGridComponent.MeshManager);
        }

        protected abstract Mesh GetPathIndicatorsMesh(GridMeshManager meshManager);
    }
}

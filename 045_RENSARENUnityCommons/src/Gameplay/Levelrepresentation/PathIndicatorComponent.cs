/*
 * Unity component, also run in edit mode, that hands its base class the path indicator mesh held
 * by the GridMeshManager it receives.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    [RequireComponent(typeof(MeshRenderer))]
    [RequireComponent(typeof(MeshFilter))]
    [AddComponentMenu("ShadowrunOnline/Path Indicators")]
    [ExecuteInEditMode]
    public class PathIndicatorComponent : APathIndicatorComponent
    {
        protected override Mesh GetPathIndicatorsMesh(GridMeshManager meshManager)
        {
            return meshManager.PathIndicatorsMesh;
        }
    }
}

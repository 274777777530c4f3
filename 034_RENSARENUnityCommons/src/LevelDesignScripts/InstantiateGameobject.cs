/*
 * Spawns one instance of Prefab at Start and destroys that instance immediately when this
 * component is destroyed.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.UnityCommons.Inspectors;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class InstantiateGameobject : MonoBehaviour
    {
        public GameObject Prefab;
        public Vector3 Offset;
        private GameObject mInstance;

        private void Start()
        {
            if (Prefab != null)
            {
                // Offset is added in world space, unrotated, while the instance copies this
                // transform's rotation.
                mInstance = Instantiate(Prefab, transform.position + Offset, transform.rotation);
            }
            else
            {
                Debug.LogWarning($"{nameof(InstantiateGameobject)}: Prefab is null!");
            }
        }

        private void OnDestroy()
        {
            if (mInstance != null)
            {
                // An instance that was already destroyed elsewhere compares equal to null, so it
                // is skipped.
                DestroyImmediate(mInstance);
            }
        }
    }
}

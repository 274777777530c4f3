/*
 * When it wakes, deactivates the GameObject of every camera under this object, in the editor as
 * well as in play mode.
 */
using System.Linq;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace Dalvevio.Unity.Utilities
{
    [ExecuteInEditMode]
    [IgnoreForCoverage]
    public class CameraPoserRoot : MonoBehaviour
    {
        void Awake()
        {
            // Inactive children are not returned, so cameras already off are skipped; a camera on
            // this object is included.
            foreach (var poserCamera in GetComponentsInChildren<Camera>().Select(c => c.gameObject))
            {
                poserCamera.SetActive(false);
            }
        }
    }
}

/*
 * Empty component; enabling it does nothing.
 */
using UnityEngine;

namespace RENSAREN.Content.TechArt
{
    class DebugSpawnTiles : MonoBehaviour {

	    void OnEnable () {
	    }
    }
}

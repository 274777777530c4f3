/*
 * Tags a game object with a scene name held in a public field.
 */
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
	[AddComponentMenu("NGUI/ToLogic/NGUI - Scene Component")]
	public class NGUISceneComponent : MonoBehaviour
	{
        public string SceneName;
	}
}

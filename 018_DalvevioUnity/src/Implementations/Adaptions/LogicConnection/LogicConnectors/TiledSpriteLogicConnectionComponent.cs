/*
 * Keeps an obsolete MonoBehaviour type with no behaviour and one hidden serialized string field.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
	[Obsolete("legacy")]
	public class TiledSpriteLogicConnectionComponent : MonoBehaviour
	{
		[SerializeField]
		[HideInInspector] private string Name;
	}
}

using UnityEngine;

namespace RENSAREN.UnityCommons.Gear
{
	/// <summary>
	/// Marks the parent object of a visual as the default anchor
	/// </summary>
	/// This MonoBehaviour has no custom behavior and simply serves as a marker.
	public class DefaultGearAnchor : MonoBehaviour
	{
	}
}

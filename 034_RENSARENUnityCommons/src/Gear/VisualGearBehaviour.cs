using UnityEngine;

namespace RENSAREN.UnityCommons.Gear
{
	public class VisualGearBehaviour : MonoBehaviour
	{
		/// <summary>
		/// A string which defines the anchor to which this gear is parented (if it is not a skinned mesh renderer)
		/// </summary>
		[Tooltip( "Set the anchor where this gear will be parented to if this is not a skinned mesh renderer" )]
		public string Anchor;

		/// <summary>
		/// Tags let other gear react to this gear, for instance through a tag restriction that
		/// shows or hides itself.
		/// </summary>
		[Tooltip( "Define tags which can be used to enable/disable other gear" )]
		public string[] Tags;

		/// <summary>
		/// The gear names of standard gear which should be disabled if this game object tree is enabled
		/// </summary>
		[Tooltip( "Define the names of standard gear which should be disabled by this gear" )]
		// ReSharper disable once InconsistentNaming
		public string[] DisabledStandardGear = new string[ 0 ];
	}
}

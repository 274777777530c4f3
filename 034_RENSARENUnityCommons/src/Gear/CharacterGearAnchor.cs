/*
 * A MonoBehaviour storing a character id that the inspector selects from TemplateIdentifiers.
 */
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;
using RENSAREN.UnityCommons.Inspectors;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gear
{
	public class CharacterGearAnchor : MonoBehaviour
	{
		[GameLogicIdField( typeof( TemplateIdentifiers ) )]
		public int Character;
	}
}

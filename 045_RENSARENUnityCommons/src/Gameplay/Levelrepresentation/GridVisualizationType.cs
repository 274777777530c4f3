/*
 * Lists the two ways a level grid can be shown: walkable cells or cover type.
 */
namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
	public enum GridVisualizationType
	{
		WalkableCells,
		CoverType
	}
}

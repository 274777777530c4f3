/*
 * Says whether a status value condition reads mission or campaign values.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
	public enum StatusValueConditionTarget
	{
		Mission,
		Campaign

	}
}

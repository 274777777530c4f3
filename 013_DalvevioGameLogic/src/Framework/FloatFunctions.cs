/*
 * Holds a shared integer constant, zero, named as the id of singleton functions.
 */
namespace Dalvevio.GameLogic.Framework
{
	public static class FloatFunctions
	{
		public const int IdOfSingletonFunctions = 0;
	}
}

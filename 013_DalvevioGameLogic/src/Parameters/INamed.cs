/*
 * Contract for anything with a readable and writable string name.
 */
namespace Dalvevio.GameLogic.Parameters
{
	public interface INamed
	{
		string Name { get; set; }
	}
}

/*
 * Gives a tutorial element an integer id.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld
{
	public interface ITutorialElement
	{
		int Id { get; }	
	}
}

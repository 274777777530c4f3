/*
 * Builds a route from an id and nodes given by string id.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
	public interface IGraphNodeRouteBuilder
	{
		/// <summary>
		/// WithID and WithNode return the concrete GraphNodeRouteBuilder rather than this
		/// interface.
		/// </summary>
		GraphNodeRouteBuilder WithID(int id);
		GraphNodeRouteBuilder WithNode(string id);
		IGraphNodeRoute Build();
	}
}

/*
 * Stores routes by integer id and records whether predefined routes are set up.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph
{
	public interface IGraphNodeRouteManager
	{
		/// <summary>
		/// PredefinedRoutesInitialized reads the flag that SetPredefinedRoutesInitialized sets.
		/// </summary>
		bool PredefinedRoutesInitialized { get; }

		IGraphNodeRouteBuilder GetGraphNodeRouteBuilder();
		
		void AddGraphNodeRoute(IGraphNodeRoute route);
		bool HasGraphNodeRoute(int id);
		/// <summary>
		/// TryGetGraphNodeRoute lets a caller look up a route without calling HasGraphNodeRoute
		/// first.
		/// </summary>
		bool TryGetGraphNodeRoute(int id, out IGraphNodeRoute graphNodeRoute);
		IGraphNodeRoute GetGraphNodeRoute(int id);

		void SetPredefinedRoutesInitialized();
	}
}

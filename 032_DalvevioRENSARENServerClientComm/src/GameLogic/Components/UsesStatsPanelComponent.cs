using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components {
	/// <summary>
	/// Helper component for AIContexts to know that this npcs service needs an UIStatsPanel
	/// </summary>
	public class UsesStatsPanelComponent : IInstantiableComponent {
		public UsesStatsPanelComponent(){}
		/// <summary>
		/// A marker component with no data, so a copy is just a new instance.
		/// </summary>
		public object Instantiate() { return new UsesStatsPanelComponent(); }
	}
}

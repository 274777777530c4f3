using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components {
	/// <summary>
	/// Use this component to bind a GameObject to an AI Entity. The GameObject reference can only be stored as category and name as it is not serializable. A system
	/// will use those to find the actual GameObject later on.
	/// </summary>
	public class WeaponModComponent : IInstantiableComponent {
		/// <summary>
		/// The GameObject itself is not stored; a system finds it later by category and name.
		/// </summary>
		[IgnoreInSavegame]
		public string GameObjectCategory { get; set; }
		[IgnoreInSavegame]
		public string GameObjectName { get; set; }

		public object Instantiate() {
			return new WeaponModComponent {
				GameObjectCategory = GameObjectCategory,
				GameObjectName = GameObjectName
			};
		}
	}
}

/*
 * Records which loot table a spawned world object came from; the default -1 means none, and any id
 * of 0 or more makes WasCreatedFromLootTable true. Instantiate copies only that id.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components {
	public class WorldObjectSpawnComponent : IInstantiableComponent {
		[IgnoreInSavegame]
		public int LootTable { get; set; } = -1;
		
		public bool WasCreatedFromLootTable => LootTable >= 0;

		[UsedImplicitly]
		public WorldObjectSpawnComponent() {}

		public object Instantiate() {
			return new WorldObjectSpawnComponent {
				LootTable = LootTable
			};
		}
	}
}

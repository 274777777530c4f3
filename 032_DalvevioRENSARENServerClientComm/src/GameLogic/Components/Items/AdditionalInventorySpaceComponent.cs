/*
 * Item component that carries a single slot id and clones itself through Instantiate, which copies
 * TargetSlotId into a fresh instance; the attribute on TargetSlotId keeps it out of savegames.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items
{
    public class AdditionalInventorySpaceComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public int TargetSlotId { get; set; }

        [UsedImplicitly]
        public AdditionalInventorySpaceComponent() {}

        public object Instantiate()
        {
            return new AdditionalInventorySpaceComponent
            {
                TargetSlotId = this.TargetSlotId
            };
        }
    }
}

/*
 * Component that holds a list of components to apply while an item is equipped, an optional list
 * of slot ids that limits where they apply, and runtime state filled in elsewhere. Instantiate
 * copies only the configured lists, and IsSlotValid checks a slot id against the restriction.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

using FullSerializer;
using ProtoBuf;

using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items
{
    public class ItemEquippedComponent : IInstantiableComponent, IRuntimeComponentsProvider
    {
        [fsIgnore]
        [IncludeInSavegame]
        public Entity AppliedToEntity { get; set; }

        [IgnoreInSavegame]
        [ProtoMember(1)]
        public List<IInstantiableComponent> Components { get; set; } = new List<IInstantiableComponent>();

        [fsIgnore]
        [IncludeInSavegame]
        public List<IInstantiableComponent> RuntimeComponents { get; set; } = new List<IInstantiableComponent>();

        [IgnoreInSavegame]
        [ProtoMember(2)]
        public List<int> ExecuteInTheseSlots { get; set; } = new List<int>();

        [UsedImplicitly]
        public ItemEquippedComponent() {}

        public object Instantiate()
        {
            // ToList gives the clone its own list but the same component objects. A null
            // Components stays null, while a null ExecuteInTheseSlots becomes an empty list.
            // AppliedToEntity and RuntimeComponents are not copied.
            return new ItemEquippedComponent
                   {
                       Components = this.Components?.ToList(),
                       ExecuteInTheseSlots = ExecuteInTheseSlots?.ToList() ?? new List<int>()
                   };
        }

        public bool IsSlotValid(int slotId)
        {
            // An empty list means no restriction, so any slot id passes. For example, [] with 5
            // gives true, and [2, 3] with 5 gives false.
            return ExecuteInTheseSlots.IsEmpty() || ExecuteInTheseSlots.Contains(slotId);
        }
    }
}

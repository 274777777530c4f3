/*
 * Component holding an entity's slots keyed by id. Instantiate goes through a private copy
 * constructor that calls each slot's virtual Instantiate. The clone therefore has its own slot
 * objects with the same keys and subtypes, but none of the slot contents.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items
{
    public class SlotsComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        public Dictionary<int, Slot> Slots { get; set; }

        [UsedImplicitly]
        public SlotsComponent()
        {
            this.Slots = new Dictionary<int, Slot>();
        }

        private SlotsComponent(SlotsComponent template)
        {
            // Capacity is preset to the template's count so the dictionary does not grow while
            // copying.
            Slots = new Dictionary<int, Slot>(template.Slots.Count);
            foreach (KeyValuePair<int, Slot> kvp in template.Slots)
            {
                Slots.Add(kvp.Key, kvp.Value.Instantiate());
            }
        }

        public object Instantiate()
        {
            return new SlotsComponent(this);
        }
    }
}

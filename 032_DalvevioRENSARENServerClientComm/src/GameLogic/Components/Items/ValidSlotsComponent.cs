/*
 * Component holding a table from slot id to an int value, excluded from savegames. Instantiate
 * clones it through a private constructor.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items
{
    public class ValidSlotsComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public Dictionary<int, int> Slots { get; set; }

        [UsedImplicitly]
        public ValidSlotsComponent()
        {
            this.Slots = new Dictionary<int, int>();
        }

        private ValidSlotsComponent(ValidSlotsComponent template)
        {
            // Copies the entries into a new dictionary, so changing the clone's table leaves the
            // template's untouched.
            Slots = new Dictionary<int, int>(template.Slots);
        }

        public object Instantiate()
        {
            return new ValidSlotsComponent(this);
        }
    }
}

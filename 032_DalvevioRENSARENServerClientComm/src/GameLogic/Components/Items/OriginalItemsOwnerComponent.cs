/*
 * Component that maps entities to OriginalItemPlace values and is excluded from savegames.
 * Instantiate returns a component with a new empty dictionary, so cloning never carries entries
 * over from the template.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items
{
    public class OriginalItemsOwnerComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public Dictionary<Entity, OriginalItemPlace> OriginalItemPlaces { get; set; } = new Dictionary<Entity, OriginalItemPlace>();

        [UsedImplicitly]
        public OriginalItemsOwnerComponent() {}

        public object Instantiate()
        {
            return new OriginalItemsOwnerComponent
                   {
                   };
        }
    }
}
